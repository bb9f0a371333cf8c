namespace Melvedor
{
    /// <summary>
    /// Keeps the path that the program was started with (MainForm gives it), which every diagram
    /// is handed.
    /// </summary>
    internal static class StaticDefaults
    {
        private static string path;

        public static void SetStartupPath(string value)
        {
            path = value;
        }

        public static string GetStartupPath()
        {
            return path;
        }
    }
}
