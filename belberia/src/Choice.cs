/*
 * Holds one option's display text, tt, integer value, argument array, value list, alignment, hide
 * flag, image and font style, and has no behaviour of its own.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
	public class Choice
	{
		public string text, tt;
		public int value;
		public string[] arrArg;
		public ArrayList arrValue;
		public bool valueIsSet = false;
		
		public ContentAlignment textAlign;
		public bool hide;
		
		public Image image;
		public PictureBoxSizeMode picSizeMode;
		public FontStyle fontStyle;
		
		public Choice()
		{
			
		}
		
		public Choice(int val, bool vSet, ArrayList arrVal, string strText, string strTT, string[] args, ContentAlignment tA, bool hideChoice, Image img, PictureBoxSizeMode picSM, FontStyle fstyle)
		{
		    text = strText;
		    tt = strTT;
		    value = val;
		    arrArg = args;
		    arrValue = arrVal;
		    valueIsSet = vSet;
		    
		    // After this constructor arrValue is never null, while the parameterless one leaves it
		    // null.
		    if (arrValue == null) {
		    	arrValue = new ArrayList();
		    }
		    hide = hideChoice;
		    textAlign = tA;
		    image = img;
		    picSizeMode = picSM;
		    fontStyle = fstyle;
		}
	}
}
