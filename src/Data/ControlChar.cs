namespace LinePrint.Data
{
    /// <summary>
    /// Marker characters in a page's content. Printable, so that a user can type them as well.
    /// </summary>
    public static class ControlChar
    {
        public const char MarkUp = '^';
        public const char MarkDown = '_';
        public const char SerialNum = '#';
    }
}
