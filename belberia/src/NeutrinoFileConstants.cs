/*
 * Holds file extensions, a base file name, date format strings, wildcard filter lists and regular
 * expression patterns as static strings, and each class fills its fields once in its static
 * constructor. FilterPattern builds its lists from FileExtensions fields. Reading those fields
 * runs the FileExtensions static constructor first, so the extensions are set before any list is
 * joined. Pattern builds TableDescri from AllowedOnDescri inside the same constructor, so the
 * order of its assignments matters.
 */
using System;
using System.Runtime.CompilerServices;

namespace belberia
{
	/// <summary>
	/// Every extension keeps its leading dot, so filter lists only need to prefix "*". csv has a
	/// plain form only, and the encrypted log extension is ".tx" beside the plain ".txt".
	/// </summary>
	public class FileExtensions
	{
		public static string cfgPlain;
		public static string cfgEncrypted;			

		public static string dvjPlain;
		public static string dvjEncrypted;

		public static string csvPlain;

		public static string logPlain;
		public static string logEncrypted;

		public static string tabPlain;
		public static string tabEncrypted; 
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static FileExtensions()	   
		{
			cfgPlain=".cfg";
			cfgEncrypted=".dcf";

			dvjPlain=".dvj";
			dvjEncrypted=".dvjx";

			csvPlain=".csv";

			logPlain=".txt";
			logEncrypted=".tx";


			tabPlain=".tab";
			tabEncrypted=".tablex";
		}		
	}

	public class FileNames
	{
		public static string BootloaderLog; 

		[MethodImpl(MethodImplOptions.NoInlining)]
		static FileNames()	   
		{
			BootloaderLog="LansaTec_ActivityLog_Bootloader";
		}
	}

	public class FormatPattern
	{
		/// <summary>
		/// These are custom DateTime format strings. YearMonthDayHour gives a four-digit year,
		/// month, day and 24-hour hour joined by underscores. Minutes uses lower-case "mm", which
		/// means minutes, not months.
		/// </summary>
		public static string YearMonthDayHour;
		public static string Minutes;
		[MethodImpl(MethodImplOptions.NoInlining)]
		static FormatPattern()
		{
			YearMonthDayHour="yyyy_MM_dd_HH";
			Minutes="mm"; 
		}
	}

	public class FilterPattern
	{
		public static string deviceEncrypted;
		public static string deviceFull;
		public static string configurationEncrypted;
		public static string cfgPlainOrEncrypted;
		public static string configurationFull;
		public static string configurationFullChoice;
		public static string textFileFull;

		public static string allTypeDecryption;

		public static string tablesChoice;
		public static string tablesPlainAndEncrypted;
		public static string tablesEncrypted;

		public static string licenseChoice;

		public static string devicePlainAll;
		public static string devicePlainEncyptedAll;


		public static string S_RecordFile;
		public static string SrecFile;
		public static string MhxFile;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static FilterPattern()
		{   
			// Filter lists join "*"+extension entries with ";", so this one reads
			// "*.cfg;*.dcf;*.dvj;*.dvjx".
			configurationFullChoice="*"
							+FileExtensions.cfgPlain
							+";*"+FileExtensions.cfgEncrypted
							+";*"+FileExtensions.dvjPlain
							+";*"+FileExtensions.dvjEncrypted;

			S_RecordFile="*.S_Record";
			
			// Covers csv, both log forms and both table forms, but only the encrypted cfg and dvj
			// forms.
			textFileFull="*"  
						+FileExtensions.csvPlain
						+";*"+FileExtensions.logPlain
						+";*"+FileExtensions.logEncrypted
						+";*"+FileExtensions.tabPlain
						+";*"+FileExtensions.tabEncrypted
						+";*"+FileExtensions.cfgEncrypted
						+";*"+FileExtensions.dvjEncrypted;

			// ApplicationVariables.BlockTablesPlain is read once, when the class is first used,
			// and a later change does not alter tablesChoice. When it is true, tablesChoice offers
			// only "*.tablex" instead of "*.tab;*.tablex".
			if(ApplicationVariables.BlockTablesPlain) 
			{
				tablesChoice="*"+FileExtensions.tabEncrypted;	 
			}
			else
			{
				tablesChoice="*"+FileExtensions.tabPlain
				+";*"+FileExtensions.tabEncrypted;
			}

			// deviceEncrypted must be set before deviceFull, which appends it to give
			// "*.dvj;*.dvjx;*.dev".
			deviceEncrypted="*.dev";
			deviceFull="*"
						+FileExtensions.dvjPlain	 
						+";*"+FileExtensions.dvjEncrypted
						+";*"+deviceEncrypted;
 
			licenseChoice="*.ncf;*.ndl;*.nlh;*.nll;*.lid;*.pkg";

			configurationEncrypted="*"+FileExtensions.cfgEncrypted;

			cfgPlainOrEncrypted="*"
							+FileExtensions.cfgPlain
							+";*"+FileExtensions.cfgEncrypted;

			allTypeDecryption="*"
							+FileExtensions.cfgEncrypted
							+";*"+FileExtensions.dvjEncrypted;

			tablesPlainAndEncrypted="*"+FileExtensions.tabPlain
											+";*"+FileExtensions.tabEncrypted;

			tablesEncrypted="*"+FileExtensions.tabEncrypted;

			devicePlainAll="*"+FileExtensions.dvjPlain;
			devicePlainEncyptedAll="*"+FileExtensions.dvjEncrypted;
			
			SrecFile="*"+".srec";
			MhxFile="*"+".mhx"; 
		}		
	}

	public class Pattern
	{
		public static string Table3Dim;
		public static string Table2Dim;
		public static string Table2DimSqParenth;
		public static string AllowedOnDescri;
		public static string AllowedOnDescriMessage;
		public static char[] arrCharNotAllowedOnTableDescri;
		public static string TableDescri;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Pattern()
		{ 
				// Each doubled backslash reaches the regex as one, so \( and \[ match literal
				// parentheses and brackets in the table definition. The name's classes stop at "(",
				// so a search cannot spread the name over the column list.
				Table3Dim=	
					  "((CREATE[\\s^\n]*(?:TABLE)[\\s^\n]*"
					+ "([\\^\']?[\\'^\\']*[^\\'(]*[^\\^\\'(]*(\\'*)*[^\\^\\'(]*[0-9a-zA-Z_\\ ]*))"
					+ "([\\^\']?[\'.^\\\']*[^\\'(]*[^\\^\\'(]*(\\')*[^\\'(]*[0-9a-zA-Z_\\ ]*)"
					+ "\\(idTable INTEGER,"
					+ "idEColonne INTEGER,"
					+ "Table_name TEXT\\(96\\)\\[NOT NULL\\] DEFAULT 'none',"
					+ "Table_descri TEXT NOT NULL DEFAULT 'none',"
					+ "Table_comment TEXT DEFAULT 'no comment',"
					+ "Table_size INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_tension INT\\(35\\)\\[DEFAULT 0\\],"
					+ "Table_nb_dim TINYINT\\[DEFAULT 0\\],"
					+ "Table_idx_max INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_idy_max INT\\(10\\),"
					+ "Table_idz_max INT\\(10\\),"
					+ "PRIMARY[\\s^\n]*(?:KEY)[\\s^\n]*\\(" 
					+ "idTable ASC" 
					+ "\\)\\);)";

				// Same as Table3Dim but without the Table_idz_max column, so the column list ends
				// at Table_idy_max before the primary key clause.
				Table2Dim=				
					  "((CREATE[\\s^\n]*(?:TABLE)[\\s^\n]*"
					+ "([\\^\']?[\\'^\\']*[^\\'(]*[^\\^\\'(]*(\\'*)*[^\\^\\'(]*[0-9a-zA-Z_\\ ]*))"
					+ "([\\^\']?[\\'^\\']*[^\\'(]*[^\\^\\'(]*(\\')*[^\\'(]*[0-9a-zA-Z_\\ ]*)"
					+ "\\(idTable INTEGER,"
					+ "idEColonne INTEGER,"
					+ "Table_name TEXT\\(96\\)\\[NOT NULL\\] DEFAULT 'none',"
					+ "Table_descri TEXT NOT NULL DEFAULT 'none',"
					+ "Table_comment TEXT DEFAULT 'no comment',"
					+ "Table_size INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_tension INT\\(35\\)\\[DEFAULT 0\\],"
					+ "Table_nb_dim TINYINT\\[DEFAULT 0\\],"
					+ "Table_idx_max INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_idy_max INT\\(10\\),"
					+ "PRIMARY[\\s^\n]*(?:KEY)[\\s^\n]*\\(" 
					+ "idTable ASC" 
					+ "\\)\\);)"; 


				// Unlike Table2Dim, the name classes here also accept "(". An optional
				// double-quoted name may follow the opening parenthesis, and Table_name may sit in
				// square brackets. The three text defaults take any single-quoted value rather
				// than the fixed 'none' or 'no comment'.
				Table2DimSqParenth=				
					  "((CREATE[\\s^\n]*(?:TABLE)[\\s^\n]*"
					+ "([\\^\']?[\\'^\\']*[^\\']*[^\\^\\']*(\\'*)*[^\\^\\']*[0-9a-zA-Z_\\ ]*))"
					+ "([\\^\']?[\\'^\\']*[^\\']*[^\\^\\']*(\\')*[^\\']*[0-9a-zA-Z_\\ ]*)"
					+ "\\([\\^\"]?[\\\"^\"]*[^\\\"]*[^\\^\\\"]*(\\\"*)*[^\\^\"]*[0-9a-zA-Z_\\ ]*[\\\"]?"
					+ "idTable INTEGER,"
					+ "idEColonne INTEGER,"
					+ "\\[?Table_name]? TEXT\\(96\\)\\[NOT NULL\\] DEFAULT ['^']?[\\'^\\']*[^\\']*[^\\^\\']*(\\'*)*[^\\^\\']*[0-9a-zA-Z_\\ ]*['^']?,"
					+ "Table_descri TEXT NOT NULL DEFAULT ['^']?[\\'^\\']*[^\\']*[^\\^\\']*(\\'*)*[^\\^\\']*[0-9a-zA-Z_\\ ]*['^']?,"
					+ "Table_comment TEXT DEFAULT ['^']?[\\'^\\']*[^\\']*[^\\^\\']*(\\'*)*[^\\^\\']*[0-9a-zA-Z_\\ ]*['^']?,"
					+ "Table_size INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_tension INT\\(35\\)\\[DEFAULT 0\\],"
					+ "Table_nb_dim TINYINT\\[DEFAULT 0\\],"
					+ "Table_idx_max INT\\(10\\)\\[DEFAULT 0\\],"
					+ "Table_idy_max INT\\(10\\),"
					+ "PRIMARY[\\s^\n]*(?:KEY)[\\s^\n]*\\(" 
					+ "idTable ASC" 
					+ "\\)\\);)";
				
				// The first class takes one character and the second up to 35 more, so a match is
				// 1 to 36 characters long; for example, "Speed map" (9 characters) fits. The
				// second class also takes the characters of Environment.NewLine, space, slash,
				// comma and parentheses.
				AllowedOnDescri=
					  "([0-9a-zA-z"
					+ Pattern.arrCharNotAllowedOnTableDescri
					+ "_\\-й]"
					+ "[0-9a-zA-Z"
					+ Pattern.arrCharNotAllowedOnTableDescri
					+ System.Environment.NewLine
					+ "_\\ \\-\\/\\-\\(й\\)\\,т]{0,35})";
		
				// Uses the same character classes as AllowedOnDescri, without the surrounding
				// capturing group.
				AllowedOnDescriMessage=
							  "[0-9a-zA-z"
							+ Pattern.arrCharNotAllowedOnTableDescri
					        + "_\\-й]"
					        + "[0-9a-zA-Z"
					        + Pattern.arrCharNotAllowedOnTableDescri
					        + System.Environment.NewLine
					        + "_\\ \\-\\/\\-\\(й\\)\\,т]{0,35}";	


				arrCharNotAllowedOnTableDescri=new char [1];
				arrCharNotAllowedOnTableDescri[0] = ':';

				// Matches ALTER TABLE and a name, then a quote, optional identifier characters and
				// RENAME TO, then a new description checked by AllowedOnDescri. It copies
				// AllowedOnDescri's value at this point, so that field must be assigned first.
				TableDescri= 
					  "(ALTER[\\s^\n]*(?:TABLE)[\\s^\n]*"
					+ "([\\^\']?[\\'^\\']*[^\\']*[^\\^\\']*(\\'*)*[^\\^\\']*[0-9a-zA-Z_\\ ]*))"
					+ "(\\'[\\s^\n]*[0-9a-zA-Z_\\.\\ ]*[\\s^\n]*"
					+ "RENAME[\\s^\n]*TO[\\s^\n]*)([\\^\']?[\\'^\\']*)"
					+ AllowedOnDescri
					+ @"([\^']?[\'^\']*)";
		}
	}
}
