namespace LinePrint.Data
{
    public class PageInfo
    {
        public string Content;

        /// <summary>
        /// Returns "合理" when the content passes, otherwise a message for the user.
        /// </summary>
        public string Validate()
        {
            if (string.IsNullOrWhiteSpace(Content))
                return "文本内容不能为空";
            for (int i = 0; i < Content.Length; i++)
            {
                char c = Content[i];
                if (c != ControlChar.MarkUp && c != ControlChar.MarkDown)
                    continue;
                // A 上标 or 下标 marker marks the character after it.
                char next = i + 1 < Content.Length ? Content[i + 1] : '\n';
                if (next == '\r' || next == '\n' || next == ControlChar.MarkUp || next == ControlChar.MarkDown || next == ControlChar.SerialNum)
                    return (c == ControlChar.MarkUp ? "上标" : "下标") + "标记 " + c.ToString() + " 后面缺少要标注的字符";
            }
            return "合理";
        }
    }
}
