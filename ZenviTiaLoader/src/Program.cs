/// <summary>
/// Runs Module1.main on an STA thread and returns its exit code.
/// </summary>
internal static class Program
{
    [System.STAThread]
    private static int Main(string[] args)
    {
        return Module1.main(args);
    }
}
