using System;
using System.Drawing;
using System.ComponentModel;

namespace belberia
{
  /// <summary>
  /// All settings are static, so every FontContainer shares one font.
  /// </summary>
  public class FontContainer
  {
    /// <summary>Font usato per la finestra RT2000</summary>
    private static Font font1;
    /// <summary>Dimensione e posizione finestra</summary>
    private static ValueType windowSize;
    /// <summary>Divisione a pannelli della finestra principale delle misure</summary>
    private static int splitterDistance1;
    /// <summary>Divisione a pannelli della finestra principale dei test di sistema</summary>
    private static int splitterDistance2;
    /// <summary>Divisione a pannelli orizzontale della finestra principale </summary>
    private static int splitterDistanceH1;

    /// <summary>Stile del testo nella finestra terminale e checksum</summary>
    private static tDisplayLineTag logStyle;
    /// <summary>Flag dell'ordinamento delle sessioni di test nella finestra di DB </summary>
    private static bool historySort;
    /// <summary>Flag di scrittura tick nel log </summary>
    private static bool tickLog; 
    /// <summary>Convertitori per Font e Size</summary>
    private TypeConverter converter;
    private TypeConverter converterSize;


    /// <summary>Costruttore della classe</summary>
    /// <param name="familyName">Font usato</param>
    /// <param name="emSize">Dimensione</param>
    public FontContainer(string familyName, float emSize)
    {
        try
        {
            converter = TypeDescriptor.GetConverter(typeof(Font));
            font1 = new Font(familyName, emSize);
        }
        catch
        {
            defs.ManualErrorReset(12423);
        }
    }
    /// <summary>Class Constructor from serialized string</summary>
    /// <param name="str">Serialized file attribute</param>
    public FontContainer(string str)
    {
        try
        {
            converter = TypeDescriptor.GetConverter(typeof(Font));
            // A null string keeps the current font. A string the Font converter cannot parse
            // throws, is caught, and also keeps it.
            if (str != null)
            {
                font1 = (Font)converter.ConvertFromString(str);
            }
        }
        catch
        {
            defs.ManualErrorReset(12424);
        }
    }
    /// <summary>Ritorna il Font</summary>
    /// <returns>Font font1</returns>
    public Font GetFont()
    {
        // Null if no font was ever set or parsed.
        return font1;
    }
    /// <summary>Imposta il Font</summary>
    /// <param name="font">Font usato</param>
    public void SetFont(Font font)
    {
        font1 = font;
    }

    /// <summary>Set FontInternal from serialized string</summary>
    /// <param name="str">Serialized file attribute</param>
    public void SetFontStr(string str)
    {
        try
        {

        // Uses a fresh converter, so it works even if a constructor failed to get one. The string
        // must be in the converter's format, e.g. "<family>, 9pt". On failure the previous font
        // stays.
        font1 = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(str);
        }catch
        {
            defs.ManualErrorReset(12425);
        }
    }
  }
}
