// AvailableLanguage: the game's languages. Each value is
// also the column of its text in an ExcelData row (column 0 is the key).
namespace AutoLocalization
{
    public enum AvailableLanguage
    {
        English = 1,
        Thai = 2
    }
}
