// The console host; it starts the game once the scene is built.
public static class Program
{
    public static void Main() { }
}
