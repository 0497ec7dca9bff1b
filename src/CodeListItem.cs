namespace LannoNix
{
    /// <summary>
    /// Plain code-name pair; neither property is validated or required here.
    /// </summary>
    public class CodeListItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
