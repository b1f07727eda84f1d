namespace LabelPrint.Model.ConfigModel
{
    public class Template : ITemplate
    {
        public string TemplateName { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
        /// <summary>
        /// Sizes are read as millimetres unless Unit is changed.
        /// </summary>
        public string Unit { get; set; } = "mm";
        public string HtmlRaw { get; set; }
        public int ConfigID { get; set; }

        public override string ToString()
        {
            return string.Format("Width/height: {0}/{1}", Width, Height);
        }

        // Equality compares name, size and content; ConfigID is only compared when both templates have one.
        // Used for evaluations like Contains/Remove.
        public override bool Equals(object obj)
        {
            // The "is" check also rejects null, so a null obj returns false.
            if (!(obj is Template other))
            {
                return false;
            }
            // Floats are compared exactly, so 50.0 and 50.0001 are different sizes.
            if (this.TemplateName == other.TemplateName && this.Height == other.Height && this.Width == other.Width && this.HtmlRaw == other.HtmlRaw)
            {
                // Because 0 matches any ID, equality is not transitive. A with ID 0 equals B with
                // ID 5 and C with ID 7, yet B does not equal C.
                if (ConfigID == 0 || other.ConfigID == 0) return true; //Some local files may not have ConfigID like barcodes
                return this.ConfigID == other.ConfigID;
            }
            return false;
        }
    }
}
