/*
 * Lazily creates and caches one shared T per closed generic type on first Instance read.
 */
using System ;

public abstract class CSharpSingletion <T> where T :new() {  
	private static T instance;
	protected CSharpSingletion() { }  
	public static T Instance {    
		get {      
			if (instance == null) {
				instance = Activator.CreateInstance<T>();
			}      
			return instance;
		}   
	}
}
