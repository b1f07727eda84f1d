/*
 * Implements ILabelApi, and TEXT starts as a new LabelApiMetabase, so its height, width and format
 * can be read or set without a null check.
 */
namespace LabelPrint.Model.NetServiceModel
{
    public class LabelApibase : ILabelApi
    {
        public int labelID { get; set; }
        public string name { get; set; }
        public string content { get; set; }
        public ILabelApiMeta TEXT { get; set; } = new LabelApiMetabase();
    }
    public class LabelApiMetabase : ILabelApiMeta
    {
        public float height { get; set; }
        public float width { get; set; }
        public string format { get; set; }
    }
}
