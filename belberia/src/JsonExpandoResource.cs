using System;
using System.Collections;
using System.Windows.Forms;

namespace belberia
{
  public class JsonExpandoResource
  {
    public JsonExpandoResource()
    {
    }

    private object expObj;

    private string separator;
    private string language, parseLevel, defaultLanguage;
    private int ident;
    private double helpDouble;
    private string entry;
    private string terminalLanguage;
    private string debugStr;

    public object Expand(object jsObj, string lang)
    {
      expObj = jsObj;

      if (lang == null || lang == string.Empty)
      {
        language = "en";
      }
      else
      {
        language = lang;
      }

      terminalLanguage = Form1.neutrinoDBmanager.GetTerminalLanguage();

      if (expObj.GetType() == typeof(System.Collections.ArrayList))
      {        
        ArrayList ar = (ArrayList)expObj;

        if (ar.Count > 0)
        {
          for (int i = 0; i < ar.Count; i++)
          {
            string fakeHelpString = ar[i] as string;
            if (fakeHelpString == null)
            {
              continue;
            }

            Form1.neutrinoDBmanager.UpdatePlusSignHashKeys( fakeHelpString.Replace("\"", "").Replace("{", "").Replace("}",""));

            ar[i] = fakeHelpString;
          }
        }
      }

      ident = 0;
      Hashtable ht;
      if (expObj.GetType() == typeof(System.Collections.Hashtable))
      {
        ht = (Hashtable)expObj;
        IDictionaryEnumerator ide = ht.GetEnumerator();
        object bestValue = null;
        bool found = false;
        while (ide.MoveNext())
        {
          entry = ide.Key as string;
          int keyNum;
          if (entry == null || !int.TryParse(entry, out keyNum))
          {
            continue;
          }

          if (!found || keyNum >= helpDouble)
          {
            helpDouble = keyNum;
            bestValue = ide.Value;
            found = true;
          }
        }
        if (bestValue != null && bestValue.GetType() == typeof(ArrayList))
        {
          Parse(bestValue);
        }
        return bestValue;
      }

      // if the object isn't a hashtable then its ArrayList, and either of those fit our needs
      return expObj;
    }

    private void ParseKeyVal(ArrayKeyVal arrKeyVal)
    {
      string s = arrKeyVal.Key as string;

      if ( s.IndexOf("back_plus") >= 0 ||
                s.IndexOf("forward_plus") >= 0 ||
                s.IndexOf("up_plus") >= 0 ||
                s.IndexOf("down_plus") >= 0 ||
                s.IndexOf("cpc_plus") >= 0 ||
                s.IndexOf("gpc_minus") >= 0 ||
                s.IndexOf("warp_plus") >= 0)
      {
          Form1.neutrinoDBmanager.UpdatePlusSignHashKeys(s.Replace("\"", "").Replace("\t", "").Replace("{", "").Replace("}", ""));
      }
    }

    private void ParseArray(System.Collections.ArrayList arrList)
    {
      string s;

      for (int i = 0; i < arrList.Count; ++i)
      {
        s = arrList[i] as string;

        if (s == null )
        {
          if (arrList[i] is ArrayKeyVal)
          {
            ParseKeyVal( (ArrayKeyVal)arrList[i] );
          }
          continue;
        }

        Form1.neutrinoDBmanager.UpdatePlusSignHashKeys(s.Replace("\"", "").Replace("\t", "").Replace("{", "").Replace("}", ""));
      }
    }

    private void Parse(object jsObj)
    {
      Type typ = jsObj.GetType();

      if (typ.IsArray)
      {
        return;
      }
      else if (typ == typeof(System.Collections.ArrayList))
      {
        ParseArray( jsObj as System.Collections.ArrayList );
      }
#if __MonoCS__
      else if (jsObj.GetType() == typeof(System.Collections.Hashtable) || jsObj.GetType() == typeof(System.Windows.Forms.Cursor))
#else
      else if (jsObj.GetType() == typeof(System.Collections.Hashtable))
#endif
      {
        IDictionaryEnumerator ide = (IDictionaryEnumerator)( (Hashtable) jsObj).GetEnumerator();

        // Loop through.
        while (ide.MoveNext())
        {
          ParseKeyVal( (ArrayKeyVal)ide.Value );
        }
      }
    }
  }
}
