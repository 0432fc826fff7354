using System.Collections.Concurrent;
using System.Drawing.Text;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Management;
using System.Data.SqlClient;

namespace belberia
{
public class FlexItem
	{
	FlexItemDescriptor me;
	/// <summary>
	/// Each column creates its own time-stamp checker and binary-string builder, so these are never
	/// shared between columns.
	/// </summary>
	FDateTimeCheck TimeStampCk = new FDateTimeCheck();
	byte ucharValue;
	sbyte scharValue;
	int uintValue;
	int sintValue;
	uint ulongValue;
	int slongValue;
	float floatValue;			
	float fattoreRisoluzione;
	int tableLineNumber;
	byte[] stringValue;
	
	string strFormat;
	StringBuilder sbBin = new StringBuilder();
	/// <summary>
	/// Static, so this one value is shared by every column.
	/// </summary>
	static int resourceStartMotorsLineTitles = 280;
	User myUser;
	
	/// <summary>
	/// Defaults to false, so a column is shown unless a caller sets this field.
	/// </summary>
	public bool hideCol = false;

	public FlexItem(FlexItemDescriptor fid) 
		{
		me = fid;
		}

	// Restituisce la posizione della colonna
	public int PrintPosition()
		{
		// Every column reports position 0.
		return 0;
		}
		
	public void SetStrFormat()
		{
		return;
		}
			
	/// <summary>
	/// Leaves all fields untouched; byteBuffer, pos and numLine are not read.
	/// </summary>
	public void Fill(byte[] byteBuffer,int pos,int numLine) 
		{
		return;
		}
   
	string ByteToOnesZeroString(byte byteBinario)
		{
		return null;
		}

	string UintToOnesZeroString(int valore)
		{
		return null;
		}

	string UlongToOnesZeroString(int valore)
		{
		return null;
		}

	// Stampa di una variabile uchar
	string PrintUchar()
		{
		return null;
		}

	// Stampa di una variabile schar
	string PrintSchar()
		{
		return null;
		}
	// Stampa di una variabile uint
	string PrintUint()
		{
		return null;
		}

	string PrintShotTitle(int numZone,int riga)
		{
		return null;
		}

	// Stampa di una variabile sint
	string PrintSint()
		{
		return null;
		}

	// Stampa di una variabile ulong
	string PrintUlong()
		{
		return null;
		}

	// Stampa di una variabile slong
	string PrintSlong()
		{
		return null;
		}

	// Stampa di una variabile fixedLenStr
	string PrintFixedLenStr()
		{
		return null;
		}

	public string ToStr()
		{
		return null;
		}

	/// <summary>
	/// Always returns true, so every item passes this check.
	/// </summary>
	public bool OkItem()
		{
		return true;
		}

	/// <summary>
	/// Always returns true, whatever the item holds.
	/// </summary>
	public bool IsInitTime()
		{
		return true;
			
		}

	/// <summary>
	/// Always reports a size of 0 bytes.
	/// </summary>
	public int ArgSize()
		{
		return 0;
		}
		
	string ShowEvento(int enumEvento)
		{
		return null;
		}

	public string Just(string str,tItemColJust justOverride)
		{
		return null;
		}
	
	public string Just(string str)
		{
		return null;
		}


	public string PrintIntestazioneRiga(int riga,tGenTableFormat formato)
		{
		return null;
		}
	
	
	public string QualifierToString(tItemQualifier qual)
		{
		return null;
		}

	public string PrintIntestazioneUnitaMisura(tGenTableFormat formato)
		{
		return null;
		}
	
	// Stampa dell'intestazione di una colonna di una tabella avanzata
	// sulla unita' di misura
	public string PrintIntestazioneUnitaMisuraJust(tGenTableFormat formato,tItemColJust val)
		{
		return null;
		}
	
    // Stampa di un'intestazione per le tabelle avanzate
    public string PrintIntestazioneUnitaMisuraJust(tGenTableFormat formato)
		{
		return null;	
		}		
	}
}
