// ExcelData: one row of the text table, the key first,
// then one text per language in AvailableLanguage's order.
using System;
using System.Collections.Generic;

namespace AutoLocalization
{
    [Serializable]
    public class ExcelData
    {
        public List<string> DataList = new List<string>();
    }
}
