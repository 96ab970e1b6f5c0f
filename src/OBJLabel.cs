namespace LMLabel
{
    // The plug-in's heading label object, whose properties TabLabel edits.
    public class OBJLabel
    {
        // The heading level, 1 (h1) to 6 (h6).
        public int m_heading = 1;
        public string m_text = "";

        // The name under which the kernel is told of a change to this label.
        public string ObjectName { get; set; }

        public string GetPresetName()
        {
            return "Label";
        }
    }
}
