/*
 * Sets a UILabel on the same GameObject to the text and font for Key in the current language.
 * UpdateUI takes the text from LocalizationData.Entity, passes Thai text through ThaiFontAdjuster,
 * turns each literal "//n" into two line breaks, then ConvInput swaps @-wrapped letters for key
 * bindings.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AutoLocalization
{
    public class TextLocalizer : UILocalizer, LocalizerInterface
    {
		public LocalizedTextKey Key = LocalizedTextKey.empty;
        private UILabel _text;

        public override void UpdateUI()
        {
            if (_text == null) { _text = GetComponent<UILabel>(); }
			if (LocalizationData.Entity.CurrentLanguage == AvailableLanguage.Thai) {
				_text.text = ConvInput (ThaiFontAdjuster.Adjust (LocalizationData.Entity.GetLocalizedText (Key)).Replace("//n","\n\n") /*= fix Thai, new line*/);
			} else {
				_text.text = ConvInput (LocalizationData.Entity.GetLocalizedText (Key).Replace("//n","\n\n") /*= fix Thai, new line*/);
			}
            _text.trueTypeFont = LocalizationData.Entity.GetLocalizedFont();

            base.UpdateUI();
        }

		private string ConvInput(string str){
			Hashtable tableInput = new Hashtable ();
			tableInput ["W"]	  = cInput.GetText ("MoveForward");
			tableInput ["S"]	  = cInput.GetText ("MoveBackward");
			tableInput ["A"]	  = cInput.GetText ("MoveLeft");
			tableInput ["D"]	  = cInput.GetText ("MoveRight");
			tableInput ["Q"]	  = cInput.GetText ("ThrowGrenade");
			tableInput ["F"]	  = cInput.GetText ("Flashlight");
			tableInput ["X"]	  = cInput.GetText ("SwapGun");
			tableInput ["G"]	  = cInput.GetText ("MovetoPoint");
			tableInput ["C"]	  = cInput.GetText ("FollowMe");
			tableInput ["E"]	  = cInput.GetText ("Interaction");

			// Each pass splits at the first two '@' signs and puts the binding in place of the
			// middle part: "Press @E@ now" becomes "Press " + the Interaction text + " now".
			// Letters not in the table give null, which Join drops; the loop ends once fewer than
			// two '@' remain.
			while (true) {
				string[] arrStr = str.Split (new char[] { '@' }, 3);
				if(arrStr.Length == 3){
					arrStr [1] = (string)tableInput [arrStr[1]];
					str = string.Join (string.Empty, arrStr);
				} else {
					break;
				}
			}

			return str;
		}
    }
}
