/*
 * Returns one shared T component kept on a scene object named MonoSingletionRoot, reusing a T
 * already there or adding one; that object must already exist.
 */
using UnityEngine ;

public   abstract  class  MonoSingletion<T> : MonoBehaviour where  T:MonoBehaviour{
	private  static  string  rootName="MonoSingletionRoot";
	private static GameObject monoSingletionRoot;
	private static T instance;

	protected MonoSingletion(){
	}

	public static T Instance{
		get{
			if (monoSingletionRoot == null) {
				monoSingletionRoot = GameObject.Find (rootName);
			}

			if (instance == null) {
				instance = monoSingletionRoot.GetComponent<T> ();

				if (instance == null) {
					instance = monoSingletionRoot.AddComponent<T> ();
				}
			}

			return instance;
		}
	}
}
