/*
 * Holds a depot value and a printed value, both stored as strings.
 */
namespace LabelPrint.Model.UserModel
{
    public class LqQuery
    {
        public string depot { get; set; }
        public string printed { get; set; }
    }
}
