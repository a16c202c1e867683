/*
 * Holds two settable strings, a text and a value, with no logic.
 */
namespace PairUpload.Model
{
    public class FilesListData
    {
        public string DataText { get; set; }
        public string DataValue { get; set; }
    }
}
