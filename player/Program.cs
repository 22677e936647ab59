// The start: does the engine's part and no more. It makes the first scene with one GameObject
// carrying Global and runs frames until Application.Quit or the seconds given on the command line.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
