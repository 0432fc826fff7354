/*
 * Compiles a small text description into the byte image of one table chunk. Compile strips //
 * comments line by line, Parse cuts the text into comma-separated pieces of the form
 * NAME(fields)suffix, picks a chunk type from the NAME prefix and hands the fields to the matching
 * Load method, which checks their count or fixed values and packs them into a Chunk; CkToBinary
 * then turns the last parsed chunk into bytes. Parse also writes a readable listing into
 * sbStruttura and leaves the type of the last piece in the id field, which the two checksum
 * methods add into their result. GetCompiled and GetStructure return what the latest compile left
 * behind.
 */
using System;
using System.Text;

namespace belberia {
	public class DLplusCompiler {

		/// <summary>
		/// Chunk kinds. The numeric values matter: the checksum methods add (int)id, so TS adds 4
		/// and CD adds 7, and CkToBinary writes the id as a header byte for composite chunks.
		/// </summary>
		private enum tID {
			Unknown = 0, HEAD, TA, TH, TS, TM, TD, CD,
		}

		/// <summary>
		/// A node that holds either child chunks in listCk or raw field bytes in listProp,
		/// depending on the constructor used; sizeCk is the payload length in bytes, computed once
		/// at construction.
		/// </summary>
		private class Chunk {
			private tID id = tID.Unknown;
			private int sizeCk = 0;
			private object listCk = null;
			private object listProp = null;

			/// <summary>
			/// The size is the sum of the children's sizes at this moment, so the children must be
			/// fully built first. The two header bytes that CkToBinary adds are not counted here.
			/// </summary>
			public Chunk(tID ident, Chunk[] argCk) {
				int i;
				id = ident;
				listCk = argCk;
				for( i=0 ; i < argCk.Length ; i++ ) {
					sizeCk += argCk[i].GetSize(); 
				}
			}

			/// <summary>
			/// Keeps the array itself, so later changes to arg show up in GetPropertyList and in
			/// CkToBinary's output.
			/// </summary>
			public Chunk(tID ident, byte[ ] arg) {
				id = ident;
				listProp = arg;
				sizeCk = arg.Length;
			}

			public int GetSize() {
				return sizeCk;
			}

			public tID GetId() {
				return id;
			}

			/// <summary>
			/// Returns null on a leaf chunk, because listCk is never set there; GetPropertyList
			/// likewise returns null on a composite chunk.
			/// </summary>
			public Chunk[ ] GetChunkList() {
				return (Chunk[ ])listCk;
			}

			public byte[ ] GetPropertyList() {
				return (byte[ ])listProp;
			}
		}

		//Spazi	:= "spaces character separator"
		//Sep1	:= Field separator
		//Sep2	:= Item separator
		private static sbyte chSpazio0 = 32;
		private static sbyte chSpazio1 = 13;
		private static sbyte chSpazio2 = 10;
		private static sbyte chSpazio3 = 9;
		private static sbyte chSep1 = (sbyte)';';
		private static sbyte chSep2 = (sbyte)',';
		private static sbyte openTonda = (sbyte)'(';
		private static sbyte closeTonda = (sbyte)')';

		/// <summary>
		/// Filled by the static constructor. Spazi holds space, CR, LF and tab for trimming, and
		/// Tonde holds the two parentheses. Separatori holds both ';' and ',' for splitting a body,
		/// while ChunkSep holds only ','. ChunkSep is what Parse uses to cut the source into
		/// pieces, so a comma inside parentheses ends the piece early and only ';' works between
		/// fields.
		/// </summary>
		private static char[] Spazi = new char[4];
		private static char[] Tonde = new char[2];
		private static char[] Separatori = new char[2];
		private  static char[] FieldSep = new char[1];
		private  static char[] ChunkSep = new char[1];
		/// <summary>
		/// SkipComments drops everything from the first // to the end of its line.
		/// </summary>
		private static String CommentSymbol = "//";
		private static String CrNl = "\r\n";
		private static String validID = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcedfghijklmnopqrstuvwxyz_0123456789";

		/// <summary>
		/// Working state of one compile, written by Parse and its helpers. id is set for each piece
		/// by Parse, read by LoadChunk, and read again by the checksum methods after Parse returns,
		/// so by then it holds the type of the last piece.
		/// </summary>
		String[ ] arrStr1, arrStr2;
		String[ ] list;
		String strCk, strId, strBody,str ,strCandidato;
		String token1, token2, token3;
		tID id;
		Chunk debugCk;
		/// <summary>
		/// LoadHEAD reads entries 5 and 1 of this array, so it must hold at least six entries
		/// before a HEAD body with three or four fields is compiled.
		/// </summary>
		int[ ] arrVerifyPrintOrder;

		/******************************************************************************************
	 	* Tabella descrittori
		********************************************************************************************/
		private static string[] arr_TD1 = new string[21];
		private static string[] arr_TD4 = new string[6];

		/******************************************************************************************
	 	* Tabella Testazione
		********************************************************************************************/
		private static string[] arr_TH1 = new string[11];
		private static string[] arr_TH2 = new string[3];

		/******************************************************************************************
		 * Chunk descrittori
		********************************************************************************************/
		private static string[] arr_CD1 = new string[11];
		private static string[] arr_CD2 = new string[133];
		private static string[] arr_CD3 = new string[18];
		private static string[] arr_CD4 = new string[13];
		private static string[] arr_CD5 = new string[6];
		private static string[] arr_CD6 = new string[11];
		private static string[] arr_CD7 = new string[4];
		private static string[] arr_CD10 = new string[63];

		/// <summary>
		/// FindFieldSymbol indexes this table with the int value of a tFieldName, and the static
		/// constructor fills all 14 slots.
		/// </summary>
		private static string[] arrFieldSymbols = new string[14];
		private static int upLoadPacketLen = 8;
		private static int ckCheckLen = 5;

		/// <summary>
		/// Parse creates a new builder at the start of every call, so the listing covers only the
		/// latest compile.
		/// </summary>
		private StringBuilder sbStruttura;
		private byte[] resultArr, overlapArr;

		private static int EEpromExtDim = 262144;
		private static int segmentoServizioDim = 50;

		public DLplusCompiler( ) {
		}

		/// <summary>
		/// Splits num into four bytes, least significant first. Example: 1567 (0x61F) gives {31, 6,
		/// 0, 0}.
		/// </summary>
		private byte[ ] ConvertToULONG(int num) {
			return new byte[ ]{(byte)(num&0x000000FF),(byte)((num&0x0000FF00)>>8),
				(byte)((num&0x00FF0000)>>16),(byte)((num&0xFF000000)>>24) };
		}


		/// <summary>
		/// Runs the three stages in order. Comments have to go first, because a // inside a piece
		/// would otherwise reach the number parser. The result, also kept in resultArr, is the
		/// bytes of the last piece only, since Parse returns only its last chunk; earlier pieces
		/// are still checked and listed in the structure text.
		/// </summary>
		public byte[ ] Compile( String source ) {
			Chunk ck;
			SBStopWatch sbPW = new SBStopWatch( );

			source = SkipComments( source );
			ck = Parse( source );

			sbPW.Start( );
			resultArr = CkToBinary( ck );
			return resultArr;
		}

		/// <summary>
		/// Returns a four-byte check word instead of the code: the byte sum modulo 256, plus the
		/// numeric id of the last piece, plus 256 times the code length, stored little-endian.
		/// Example: TS(3;3;7;3;2;9) compiles to 6 bytes that sum to 27, so 27 + 4 + 1536 = 1567,
		/// which gives {31, 6, 0, 0}. The compiled bytes stay in resultArr for GetCompiled.
		/// </summary>
		public byte[] CompileAndAddCheck(String source) {
			int k,calcCheck = 0;;

			resultArr = Compile(source);
			// Reducing after every addition keeps calcCheck between 0 and 255 and gives the same
			// value as taking the remainder once at the end.
			for (k=0; k<resultArr.Length; k++) {
				calcCheck += (int)resultArr[k];
				calcCheck %= 256;
				}
			return ConvertToULONG(calcCheck+(int)id+256*resultArr.Length);
		}

		/// <summary>
		/// Computes the same number that CompileAndAddCheck splits into bytes, returned as a plain
		/// int. It runs the stages itself and keeps the parsed chunk in debugCk.
		/// </summary>
		public int CompileAndAddCheckDue(String source) {
			int k, calcCheck = 0; ;

			source = SkipComments(source);
			debugCk = Parse(source);
			resultArr = CkToBinary(debugCk);
			for (k = 0; k < resultArr.Length; k++) {
				calcCheck += (int)resultArr[k];
				calcCheck %= 256;
			}
			return (calcCheck + (int)id + 256 * resultArr.Length);
		}

		/// <summary>
		/// Splits on CR and on LF separately, so each CRLF pair leaves an empty entry between the
		/// two lines. Rejoining adds CRLF after every entry, so "A//x\r\nB" becomes
		/// "A\r\n\r\nB\r\n". The extra blank lines are whitespace that Parse trims or Int32.Parse
		/// skips, and the result always ends with CRLF.
		/// </summary>
		private String SkipComments( String source ) {
			String[ ] arrRigheCommenti = source.Split(CrNl.ToCharArray());
			StringBuilder sb = new StringBuilder( source );
			int row;
			for( row=0 ; row < arrRigheCommenti.Length ; row++ ) {
				if( arrRigheCommenti[row].Contains( CommentSymbol ) ) {
					// Cuts at the first // on the line, so everything after it on that line is
					// lost, code included.
					arrRigheCommenti[row] = arrRigheCommenti[row].Substring( 0, arrRigheCommenti[row].IndexOf( CommentSymbol ) );
				}
			}

			// Clears the copy of source the builder was created with, so that only the processed
			// lines end up in the result.
			sb.Length = 0;
			for( row=0 ; row < arrRigheCommenti.Length ; row++ ) {
				sb.Append( arrRigheCommenti[row] + CrNl);
			}
			return sb.ToString( );
		}

		/// <summary>
		/// Needs exactly ten fields, and any other count throws NTException 30007 tagged "CD". Each
		/// field is parsed as a decimal integer and cast to byte. Outside a checked context the
		/// cast keeps only the low 8 bits, so 300 becomes 44, and an empty or non-numeric field
		/// throws FormatException.
		/// </summary>
		private Chunk LoadCD( String[ ] list ) {
			if( list.Length != 10 ) throw new NTException(30007, "CD");
			Chunk ck = new Chunk( tID.CD, new byte[ ] {
				(byte)Int32.Parse(list[0]), (byte)Int32.Parse(list[1]), (byte)Int32.Parse(list[2]), (byte)Int32.Parse(list[3]), (byte)Int32.Parse(list[4]), 
				(byte)Int32.Parse(list[5]), (byte)Int32.Parse(list[6]), (byte)Int32.Parse(list[7]), (byte)Int32.Parse(list[8]), (byte)Int32.Parse(list[9]) } );
			return ck;
		}

		/// <summary>
		/// Same rule as LoadCD but with twenty fields, which gives a 20-byte chunk.
		/// </summary>
		private Chunk LoadTD( String[ ] list ) {
			if( list.Length != 20 ) throw new NTException(30007, "TD");
			Chunk ck = new Chunk( tID.TD, new byte[ ] {
				(byte)Int32.Parse(list[0]), (byte)Int32.Parse(list[1]), (byte)Int32.Parse(list[2]), (byte)Int32.Parse(list[3]), (byte)Int32.Parse(list[4]), 
				(byte)Int32.Parse(list[5]), (byte)Int32.Parse(list[6]), (byte)Int32.Parse(list[7]), (byte)Int32.Parse(list[8]), (byte)Int32.Parse(list[9]), 
				(byte)Int32.Parse(list[10]), (byte)Int32.Parse(list[11]), (byte)Int32.Parse(list[12]), (byte)Int32.Parse(list[13]), (byte)Int32.Parse(list[14]),
				(byte)Int32.Parse(list[15]),(byte)Int32.Parse(list[16]),(byte)Int32.Parse(list[17]),(byte)Int32.Parse(list[18]),(byte)Int32.Parse(list[19])
 
			} );
			return ck;
		}

		/// <summary>
		/// Same rule as LoadCD with ten fields, stored under the TH kind.
		/// </summary>
		private Chunk LoadTH( String[ ] list ) {
			if( list.Length != 10 ) throw new NTException(30007, "TH");
			Chunk ckTH1 = null;
			ckTH1 = new Chunk (tID.TH, new byte[] {
					(byte)Int32.Parse(list[0]), 
					(byte)Int32.Parse(list[1]), 
					(byte)Int32.Parse(list[2]), 
					(byte)Int32.Parse(list[3]),
					(byte)Int32.Parse(list[4]), 
					(byte)Int32.Parse(list[5]), 
					(byte)Int32.Parse(list[6]),
					(byte)Int32.Parse(list[7]), 
					(byte)Int32.Parse(list[8]), 
					(byte)Int32.Parse(list[9])
			});
			return ckTH1;
		}

		/// <summary>
		/// Fewer than six fields are padded with 0 and anything after the sixth is ignored. The
		/// first five bytes must be exactly 3, 3, 7, 3, 2, or NTException 30008 is thrown, so only
		/// the sixth byte is free. Example: "3;3;7;3;2" gives {3, 3, 7, 3, 2, 0}. A trailing ';'
		/// still makes an empty field within the first six, which fails to parse.
		/// </summary>
		private Chunk LoadTS( String[ ] list ) {
			int k;
			byte[] tipoCampi = new byte[6];
			for( k=0 ; k<tipoCampi.Length ; k++ ) tipoCampi[k] = (k < list.Length) ? (byte)Int32.Parse(list[k]) : (byte)0;
			if( tipoCampi[0] != 3 || tipoCampi[1] != 3 || tipoCampi[2] != 7 || tipoCampi[3] != 3 || tipoCampi[4] != 2 ) {
				throw new NTException(30008);
			}

			Chunk ck = new Chunk( tID.TS, tipoCampi );
			return ck;
		}

		/// <summary>
		/// TM pieces are checked and stored exactly like TS, so the chunk's own id is TS. The id
		/// field set in Parse still holds TM, and that is what the checksum adds (5, not 4).
		/// </summary>
		private Chunk LoadTM( String[ ] list ) {
			return LoadTS( list );
		}
		
		/// <summary>
		/// Five bytes, padded with 0, that must equal 1, 1, 7, 3, 2, or NTException 30009 is
		/// thrown. Because every byte is fixed, a TA chunk that passes is always {1, 1, 7, 3, 2}.
		/// </summary>
		private Chunk LoadTA( String[ ] list ) {
			int k;
			byte[] tipoCampi = new byte[5];
			for( k=0 ; k<tipoCampi.Length ; k++ ) tipoCampi[k] = (k < list.Length) ? (byte)Int32.Parse(list[k]) : (byte)0;
			if( tipoCampi[0] != 1 || tipoCampi[1] != 1  || tipoCampi[2] != 7  || tipoCampi[3] != 3 || tipoCampi[4] != 2 )
				{
					throw new NTException(30009) ;
				}

			Chunk ck = new Chunk( tID.TA, tipoCampi );
			return ck;
		}

		/// <summary>
		/// Picks its layout from the field count. Two fields give a one-byte chunk holding field 1,
		/// three or four fields give a 13-byte chunk, and any other count throws NTException 30011.
		/// Field 0 is stored in neither layout.
		/// </summary>
		private Chunk LoadHEAD( String[ ] list ) {
			byte[ ] versione = null;
			byte[ ] vetVersion;
			Chunk ck;
			if( list.Length == 3 || list.Length == 4 ) { //"IDHEADVerif" oppure "IDHEADSoft"
				vetVersion = new byte[2];
				// Field 2 must contain a '.', otherwise NTException 30010 is thrown. It is parsed
				// with the invariant culture, so '.' is the decimal mark whatever the machine's
				// settings.
				if( list[2].Contains( "." ) ) {
					// Encodes the version as 8.8 fixed point: 256 times the value, truncated to
					// int, gives the integer part as the high byte and the fraction in 1/256 steps
					// as the low byte. Example: "2.25" gives 576, so the bytes are 2 and 64; "1.3"
					// gives 332, so 1 and 76.
					Double mulVersion = 256 * Double.Parse( list[2], System.Globalization.CultureInfo.InvariantCulture );
					vetVersion[0] = (byte)( (int)mulVersion / 256 );
					vetVersion[1] = (byte)( (int)mulVersion % 256 );
				}
				else throw new NTException(30010); //IDHEADSoft senza decimali non accettato
				
				versione = new byte[13];
				versione[0]  = (byte)Int32.Parse(list[1]);
				// Integer part of field 2 again, truncated toward zero by the cast; for "2.25" it
				// is 2, the same as versione[11].
				versione[1]  = (byte)(int)Double.Parse( list[2], System.Globalization.CultureInfo.InvariantCulture );
				// Optional field 3; with only three fields this byte is 0.
				versione[2]  = (list.Length > 3) ? (byte)Int32.Parse(list[3]) : (byte)0;
				versione[3]  = 32; 
				// Bytes 4 and 7 come from arrVerifyPrintOrder entries 5 and 1. The bytes around
				// them are fixed values of 32 and 0.
				versione[4]  = (byte)Int32.Parse(arrVerifyPrintOrder[5].ToString());
				versione[5]  = 0;
				versione[6]  = 32;
				versione[7]  = (byte)Int32.Parse(arrVerifyPrintOrder[1].ToString());
				versione[8]  = 32;
				versione[9]  = 0;
				versione[10] = 32;
				versione[11] = vetVersion[0];
				versione[12] = vetVersion[1];
				ck = new Chunk( tID.HEAD, versione );
			}	
			else if( list.Length == 2 ) {//IDHEADTipo di Device
				versione = new byte[1];
				versione[0] = (byte)Int32.Parse(list[1]);
				ck = new Chunk( tID.HEAD, versione );
			}
			else {
				throw new NTException(30011);
			}
			return ck;
		}

		/// <summary>
		/// Matches by prefix, case-sensitive, so anything after the letters is ignored ("TDextra"
		/// counts as TD). No match gives Unknown, which LoadChunk rejects with NTException 30003.
		/// </summary>
		private tID FindID( String str ) {
			if( str.StartsWith( "TD" ) ) return tID.TD;
			else if( str.StartsWith( "TA" ) ) return tID.TA;
			else if( str.StartsWith( "TH" ) ) return tID.TH;
			else if( str.StartsWith( "TS" ) ) return tID.TS;
			else if( str.StartsWith( "TM" ) ) return tID.TM;
			else if( str.StartsWith( "HEAD" ) ) return tID.HEAD;
			else if( str.StartsWith( "CD" ) ) return tID.CD;
			else {
				return tID.Unknown;
			}
		}

		/// <summary>
		/// Returns 1 when str exactly equals the symbol stored at the field's index; otherwise it
		/// throws NTException 30012 carrying the rejected text.
		/// </summary>
		private int FindFieldSymbol( tFieldName field, String str ) {
			if( arrFieldSymbols[(int)field] != str ) {
				throw new NTException(30012,"2[" + str + "] declaration not correct");
			}
			else return 1;
		}

		/// <summary>
		/// Dispatches on the id field that Parse set just before the call. The str argument, the
		/// text after the closing parenthesis, plays no part in the choice.
		/// </summary>
		private Chunk LoadChunk( String str, String[ ] list ) {
			Chunk ck;			
			switch( id ) {
				case tID.CD: ck = LoadCD( list ); break;
				case tID.TD: ck = LoadTD( list ); break;
				case tID.TH: ck = LoadTH( list ); break;
				case tID.TS: ck = LoadTS( list ); break;
				case tID.TA: ck = LoadTA( list ); break;
				case tID.HEAD: ck = LoadHEAD( list ); break;
				case tID.TM: ck = LoadTM(list); break;
				default: throw new NTException( 30003 ) ;
			}
			return ck;
		}

		/// <summary>
		/// Example: the piece "TS(3;3;7;3;2;9)A" gives token1 "TS", body "3;3;7;3;2;9" and token3
		/// "A". FindID picks TS, SplitBody yields six fields, and the listing gets "A(\t3, 3, 7, 3,
		/// 2, 9)\r\n". Only the chunk of the last piece is returned.
		/// </summary>
		private Chunk Parse( String source ) {
			Chunk ck = null;
			sbStruttura = new StringBuilder( );
			list = source.Split( Spazi );
			for( int k=0 ; k < list.Length ; k++ ) if( list[ k ] != "" ) list[ k ] = list[ k ].Replace( "_", " " );

			// RemoveEmptyEntries drops zero-length pieces, but a whitespace-only piece survives,
			// such as the CRLF left after a trailing comma. After trimming it has no '(', so
			// reading arrStr2[1] below throws IndexOutOfRangeException.
			arrStr1 = source.Split( ChunkSep, StringSplitOptions.RemoveEmptyEntries );
			arrStr2 = new String[2];

			for( int i = 0; i < arrStr1.Length; i++ ) {
				arrStr1[ i ] = arrStr1[ i ].TrimStart( Spazi );
				arrStr1[ i ] = arrStr1[ i ].TrimEnd( Spazi );
				// The text before the first '(' is the type name. If a piece has a second '(', the
				// part after it is left out of token2.
				arrStr2 = arrStr1[ i ].Split( Tonde[ 0 ] );
				token1 = arrStr2[ 0 ];
				token2 = arrStr2[ 1 ];
				// Everything before the first ')' becomes the body, and the text right after it
				// becomes token3, which is used only as the label in the listing. Without a ')',
				// the next read of arrStr2[1] throws.
				arrStr2 = token2.Split( Tonde[ 1 ] );
				token2 = arrStr2[ 0 ];
				token3 = arrStr2[ 1 ];

				id = FindID( token1 );
				arrStr1[ i ] = token2;
				SBStopWatch sbPW  = new SBStopWatch( );
				sbPW.Start( );
				list = SplitBody( arrStr1[ i ] );
				sbPW.Stop( true );
				sbPW.Start( );
				ck = LoadChunk( token3, list );
				sbPW.Stop( true );
				// Each piece adds one listing line built from the stored bytes, so the listing
				// shows the values after the byte cast and after TS or TA padding.
				sbStruttura.Append( token3 );
				sbStruttura.Append( "(\t" );
				sbStruttura.Append( GetTableDescription( ck.GetPropertyList( ) ) );
				sbStruttura.Append( ")\r\n" );
			}
			return ck;
		}

		/// <summary>
		/// Splits on both ';' and ',', although commas never reach this point because Parse has
		/// already cut on them. A '?' in a field becomes a space, which Int32.Parse accepts only at
		/// the start or end of a field.
		/// </summary>
		private String[ ] SplitBody( String str ) {
			String[ ] list = str.Split( Separatori );
			for( int k=0 ; k < list.Length ; k++ ) list[ k ] = list[ k ].Replace( "?", " " );
			return list;
		}

		/// <summary>
		/// Leaf kinds are returned as their stored array itself, with no header and no copy. Only
		/// an Unknown-id composite gets a header: its id byte and one byte of payload size plus 2,
		/// followed by each child's bytes in order. The size byte is the first byte from
		/// BitConverter, which is the low byte on little-endian hosts. Example: children of 10 and
		/// 13 bytes give a 25-byte result starting {0, 25}.
		/// </summary>
		private byte[ ] CkToBinary( Chunk ck ) {
			byte[ ] tmp;
			Chunk[ ] arrCk;
			switch( ck.GetId( ) ) {
				case tID.CD: 
				case tID.TD:
				case tID.TH: 
				case tID.TS:
				case tID.TM:
				case tID.TA:
				case tID.HEAD: return ck.GetPropertyList( ); 
				default: break;
			}
			byte[ ] sizeArr = BitConverter.GetBytes( ck.GetSize( ) + 2 );
			byte[ ] result = new byte[ 2 + ck.GetSize( ) ];
			result[ 0 ] = (byte)ck.GetId( );
			result[ 1 ] = sizeArr[ 0 ];
			arrCk = ck.GetChunkList( );
			int pos = 2;
			for( int k=0 ; k < arrCk.Length ; k++ ) {
				tmp = CkToBinary( arrCk[ k ] );
				Array.Copy( tmp, 0, result, pos, tmp.Length );
				pos += tmp.Length;
			}
			return result;
		} 

		/// <summary>
		/// Joins the bytes as decimal numbers separated by ", "; an empty array gives an empty
		/// string.
		/// </summary>
		private String GetTableDescription(byte[ ] propertyList) {
			StringBuilder sb = new StringBuilder();
			for (int k=0; k < propertyList.Length; k++) {
				if (k == 0) sb.Append(propertyList[0].ToString());
				else sb.Append(", " + propertyList[k].ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// Bytes left by the latest Compile or checksum call; null if none has run yet.
		/// </summary>
		public byte[] GetCompiled() {
			return resultArr;
		}

		/// <summary>
		/// Listing from the latest Parse. It throws NullReferenceException before the first
		/// compile, because sbStruttura is created only in Parse.
		/// </summary>
		public String GetStructure() {
			return sbStruttura.ToString();
		}

		private String Print( tTableName name ) {
			return null;
		}

		private void ShowOverlap( ) {
		}

		/// <summary>
		/// Runs once before the type is first used, after the field initializers have allocated
		/// these arrays and set the sbyte codes, so the separator arrays Parse needs are ready. The
		/// assignments further down fill the fixed label tables, each up to its declared size. An
		/// index past that size would throw during type initialization, and every later use of the
		/// class would then fail with TypeInitializationException.
		/// </summary>
		static DLplusCompiler() {
			Spazi[0] = (char)chSpazio0;
			Spazi[1] = (char)chSpazio1;
			Spazi[2] = (char)chSpazio2;
			Spazi[3] = (char)chSpazio3;
			Tonde[0] = (char)openTonda;
			Tonde[1] = (char)closeTonda;
			Separatori[0] = (char)chSep1;
			Separatori[1] = (char)chSep2;
			// FieldSep gets ';' and ChunkSep gets ',', matching the Sep1 and Sep2 roles given in
			// the comment above the character codes.
			FieldSep[0] = (char)chSep1;
			ChunkSep[0] = (char)chSep2;
			arr_CD3[0] = "ERROR \"Lock Error\"";
			arr_CD3[1] = "ERROR \"Error\"";
			arr_CD3[2] = "ERROR \"Low  Level\"";
			arr_CD3[3] = "WARNING \"High Level\"";
			arr_CD3[4] = "ERROR \"Lower Level\"";
			arr_CD3[5] = "WARNING \"VHF Band\"";
			arr_CD3[6] = "ERROR \"2Sigma Error\"";
			arr_CD3[7] = "WARNING \"EWS Invalid\"";
			arr_CD3[8]= "ERROR \"Polarity\"";
			arr_CD3[9] 	= 	"ERROR \"HwParamError\"";
			arr_CD3[10] = "ERROR \"Not Estimated\"";
			arr_CD3[11] = "ERROR \"Higher Level\"";
			arr_CD3[12] = "ERROR \"Low Level\"";
			arr_CD3[13] = "WARNING \"Mode Error\"";
			arr_CD3[14] = "ERROR \"NLock\"";
			arr_CD3[15] = "WARNING \"TX 0dB-NOK\"";
			arr_CD3[16] = "ERROR \"M-C Error\"";
			arr_CD3[17] = "ERROR \"Sigma Error\"";
			arr_CD4[0] 	= 	"BYPASS \"BYPASS\"";
			arr_CD4[1] 	= 	"BYPASS \"Run\"";
			arr_CD4[2] 	= 	"BYPASS \"State\"";
			arr_CD4[3] 	= 	"BYPASS \"Idle\"";
			arr_CD4[4] 	= 	"BYPASS \"Selecting\"";
			arr_CD4[5] 	= 	"BYPASS \"Synchro\"";
			arr_CD4[6] 	= 	"BYPASS \"Receiving\"";
			arr_CD4[7] 	= 	"BYPASS \"Processing\"";
			arr_CD4[8] 	= 	"BYPASS \"Ready\"";
			arr_CD4[9] 	= 	"BYPASS \"Busy\"";
			arr_CD4[10] = "BYPASS \"Busy\"";
			arr_CD4[11] = "BYPASS \"Ok\"";
			arr_CD4[12] = "BYPASS \"Test\"";
			arr_CD5[0] = "ERROR \"Error\"";
			arr_CD5[1] = "ERROR \"No Error\"";
			arr_CD5[2] = "ERROR \"Crc Error\"";
			arr_CD5[3] = "ERROR \"Not Present\"";
			arr_CD5[4] = "ERROR \"Fifo Empty\"";
			arr_CD5[5] = "ERROR \"Fifo Half Empty\"";
			arr_CD6[0] 	= 	"SWITCH \"Empty\"";
			arr_CD6[1] 	= 	"SWITCH \"Full\"";
			arr_CD6[2] 	= 	"SWITCH \"Semi\"";
			arr_CD6[3] 	= 	"SWITCH \"Short\"";
			arr_CD6[4] 	= 	"SWITCH \"Not Selected\"";
			arr_CD6[5] 	= 	"SWITCH \"Missing\"";
			arr_CD6[6] 	= 	"SWITCH \"Not Present\"";
			arr_CD6[7] 	= 	"SWITCH \"Hw Error\"";
			arr_CD6[8] 	= 	"SWITCH \"Not Selectable\"";
			arr_CD6[9] 	= 	"SWITCH \"Overlap\"";
			arr_CD6[10] = 	"SWITCH \"Log Error\"";
			arr_CD7[0] = "START \"Power Up\"";
			arr_CD7[1] = "START \"Reset Ok\"";
			arr_CD7[2] = "START \"Reset Error\"";
			arr_CD7[3] = "START \"Terminate\"";
			arr_TD1[ 0] 	= 	"LL";
			arr_TD1[ 1] 	= 	"PP";
			arr_TD1[ 2] 	= 	"MemoryAddress";	
			arr_TD1[ 3] 	= 	"RfMemoryAddress";	
			arr_TD1[ 4] 	= 	"RxIdentAndFreqMemoryAddress";	
			arr_TD1[ 5] 	= 	"ExtTable";	
			arr_TD1[ 6] 	= 	"RecordOffsetF";	
			arr_TD1[ 7] 	= 	"RecordOffsetB";	
			arr_TD1[ 8] 	= 	"RecordOffsetL";	
			arr_TD1[ 9] 	= 	"RecordOffsetC";	
			arr_TD1[10] = "MaxRecord";	
			arr_TD1[11] = "PhaseType";	
			arr_TD1[12] = "RevisionOfStandard";
			arr_TD1[13] = "FrmLength";		
			arr_TD1[14] 	= 	"FrmWriteMode";		
			arr_TD1[15] 	= 	"FrmNoteLength";		
			arr_TD1[16] 	= 	"FrmNoteLengthMax";		
			arr_TD1[17] 	= 	"FrmDataLength";		
			arr_TD1[18] 	= 	"FrmDataLengthMax";		
			arr_TD1[19] 	= 	"LogRecordLength";
			arr_TD1[20] 	= 	"";
			arr_TD4[0] 	= 	"ApplMinSpeedRotation-Mand"; 
			arr_TD4[1] 	= 	"ApplMinSpeedRotation-Opt";
			arr_TD4[2] 	= 	"ApplMaxSpeedRotation-Mand";	
			arr_TD4[3] 	= 	"ApplMaxSpeedRotation-Opt";	
			arr_TD4[4] 	= 	"ApplMinSpeedTilt";	
			arr_TD4[5] 	= 	"ApplMaxSpeedTilt";	
			arr_TH1[0] = "IDTableComponent";
			arr_TH1[1] = "VersionMC_SW";
			arr_TH1[2] = "VersionCP";
			arr_TH1[3] = "VersionCP_SW";
			arr_TH1[4] 	= 	"ErrorMask";
			arr_TH1[5] 	= 	"ApplMinSpeedRotation";
			arr_TH1[6] 	= 	"ApplMaxSpeedRotation";
			arr_TH1[7] 	= 	"ApplMinSpeedTilt";
			arr_TH1[8] 	= 	"ApplMaxSpeedTilt";
			arr_TH1[9] 	= 	"StandardRevision";
			arr_TH1[10] = "ChunkLength";
			arr_TH2[0] 	= 	"IDTableComponent";
			arr_TH2[1] 	= 	"VersionCP_SW";
			arr_TH2[2] 	= 	"ChunkLength";
			arr_CD1[0] = "CmdNotValid";
			arr_CD1[1] = "CmdNotValidInCurrentState";
			arr_CD1[2] = "InvalidCmdParam";
			arr_CD1[3] = "GpioProcessFailure";
			arr_CD1[4] = "GpioLevelError";
			arr_CD1[5] = "HostLineError";
			arr_CD1[6] = "RxFrequencyNotReached";
			arr_CD1[7] = "RxSymbolRateError";
			arr_CD1[8] = "FecModeError";
			arr_CD1[9] = "CryptModeError";
			arr_CD1[10] = "DigitConfigError";
			arr_CD2[0] = "CMD_RUN";
			arr_CD2[1] = "CMD_ACCESS";
			arr_CD2[2] = "CMD_LISTEN";
			arr_CD2[3] = "CMD_FREQUENCY";
			arr_CD2[4] = "CMD_WAVE";
			arr_CD2[5] = "CMD_EXPERT";
			arr_CD2[6] = "CMD_STREAM";
			arr_CD2[7] = "CMD_START";
			arr_CD2[8] = "CMD_SERVICE";
			arr_CD2[9] = "CMD_INPUT";
			arr_CD2[10] = "CMD_MUTE";
			arr_CD2[11] = "CMD_BASS";
			arr_CD2[12] = "CMD_TREBLE";
			arr_CD2[13] = "CMD_AZIMUT";
			arr_CD2[14] = "CMD_MIC1";
			arr_CD2[15] = "CMD_MIC2";
			arr_CD2[16] = "CMD_FORMAT";
			arr_CD2[17] = "CMD_OCTAVE";
			arr_CD2[18] = "CMD_DYNAMIC";
			arr_CD2[19] = "CMD_TRANSLUCENT";
			arr_CD2[20] = "CMD_SIGNALOUTPUT";
			arr_CD2[21] = "CMD_CRYPT";
			arr_CD2[22] = "";
			arr_CD2[23] = "CMD_DIAPHONY";
			arr_CD2[24] = "CMD_MARK";
			arr_CD2[25] = "CMD_AUXILIARY";
			arr_CD2[26] = "CMD_HIGHBAND";
			arr_CD2[27] = "CMD_GAIN";
			arr_CD2[28] = "CMD_PASS";
			arr_CD2[29] = "CMD_CREATE";
			arr_CD2[30] = "CMD_POSITION";
			arr_CD2[31] = "CMD_MULTIPATH";
			arr_CD2[32] = "CMD_DUALPROGRAM";
			arr_CD2[33] = "CMD_BASEBAND";
			arr_CD2[34] = "CMD_SIGNAL";
			arr_CD2[35] = "";
			arr_CD2[36] = "CMD_INTERLEAVING";
			arr_CD2[37] = "CMD_LEVEL";
			arr_CD2[38] = "CMD_TESTMODE";
			arr_CD2[39] = "CMD_SEND";
			arr_CD2[40] = "CMD_PLAY";
			arr_CD2[41] = "CMD_WAVETU";
			arr_CD2[42] = "CMD_TESTSIGNAL";
			arr_CD2[43] = "CMD_TESTTX";
			arr_CD2[44] = "CMD_SET";
			arr_CD2[45] = "CMD_QUALITYLEVEL";
			arr_CD2[46] = "CMD_LIFETIME";
			arr_CD2[47] = "CMD_VALIDITY";
			arr_CD2[48] = "CMD_MRVERSION";
			arr_CD2[49] = "CMD_DELTMPFILE";
			arr_CD2[50] = "CMD_REMOVE";
			arr_CD2[51] = "CMD_COUNT";
			arr_CD2[52] = "";
			arr_CD2[53] = "CMD_SOURCEGPS";
			arr_CD2[54] = "CMD_BAUD";
			arr_CD2[55] = "CMD_DELAY";
			arr_CD2[56] = "CMD_DEVIATION";
			arr_CD2[57] = "CMD_OPERMODE";
			arr_CD2[58] = "CMD_ESTIMATE";
			arr_CD2[59] = "CMD_TILTSHIFT";
			arr_CD2[60] = "CMD_INTERNALSTANDBY";
			arr_CD2[61] = "CMD_TILTDEVIATION";
			arr_CD2[62] = "CMD_RESOLUTION";
			arr_CD2[63] = "CMD_TABLE";
			arr_CD2[64] = "CMD_DABFREQUENCY";
			arr_CD2[65] = "CMD_BUFFERLENGTH";
			arr_CD2[66] = "CMD_GET";
			arr_CD2[67] = "CMD_READ";
			arr_CD2[68] = "CMD_EWSSTATUS";
			arr_CD2[69] = "";
			arr_CD2[70] = "CMD_SENTENCELENGTH";
			arr_CD2[71] = "CMD_SETDEFAULT";
			arr_CD2[72] = "CMD_RESET";
			arr_CD2[73] = "";
			arr_CD2[74] = "CMD_ENABLED";
			arr_CD2[75] = "CMD_DECODER";
			arr_CD2[76] = "CMD_CODE";
			arr_CD2[77] = "CMD_ERROR";
			arr_CD2[78] = "CMD_GETMESH";
			arr_CD2[79] = "CMD_BUFFER";
			arr_CD2[80] = "CMD_ADM";
			arr_CD2[81] = "CMD_STATUS";
			arr_CD2[82] = "CMD_ACQUISITION";
			arr_CD2[83] = "";
			arr_CD2[84] = "CMD_STARTINSECOND";
			arr_CD2[85] = "CMD_CONSTELLATIONTYPE";
			arr_CD2[86] = "CMD_INVERSION";
			arr_CD2[87] = "CMD_ANTENNAACTIVE";
			arr_CD2[88] = "CMD_CARRIERS";
			arr_CD2[89] = "CMD_REGISTERBLOCK";
			arr_CD2[90] = "CMD_RXIDENTANDFREQ";
			arr_CD2[91] = "CMD_DATARATE";
			arr_CD2[92] = "CMD_REGISTERSLOT";
			arr_CD2[93] = "CMD_PRESETCOMMUTATION";
			arr_CD2[94] = "CMD_LATITUDE";
			arr_CD2[95] = "CMD_LONGITUDE";
			arr_CD2[96] = "CMD_HEIGHT";
			arr_CD2[97] = "CMD_POLLINGCYCLEDURATION";
			arr_CD2[98] = "CMD_FILTERDEPTH";
			arr_CD2[99] = "CMD_FILTERWHIDTHOFPROCESSEDBAND";
			arr_CD2[100] = "CMD_FILTERMODE";
			arr_CD2[101] = "CMD_FILTERSTART";
			arr_CD2[102] = "CMD_FILTERSTOP";
			arr_CD2[103] = "CMD_FILTERSTEP";
			arr_CD2[104] = "CMD_BACKUP";
			arr_CD2[105] = "CMD_SYMBOLRATE";
			arr_CD2[106] = "CMD_MODULATION";
			arr_CD2[107] = "CMD_FIELD";
			arr_CD2[108] = "CMD_ATTENUATOR";
			arr_CD2[109] = "CMD_CONFIGURATION";
			arr_CD2[110] = "CMD_RFFREQUENCY";
			arr_CD2[111] = "CMD_ITEMINEXTTABLE";
			arr_CD2[112] = "CMD_BROADCASTTYPEAVAILABLE";
			arr_CD2[113] = "CMD_CURRENTBROADCASTTYPE";
			arr_CD2[114] = "CMD_TSMODE";
			arr_CD2[115] = "CMD_SAMPLINGMODE";
			arr_CD2[116] = "CMD_AGC";
			arr_CD2[117] = "CMD_SEQUENCENUMBER";
			arr_CD2[118] = "CMD_CYCLE";
			arr_CD2[119] = "CMD_STREAMDATAPART2DYNAMIC";
			arr_CD2[120] = "CMD_SYMBOLRATEPCR";
			arr_CD2[121] = "CMD_FECTYPE";
			arr_CD2[122] = "CMD_TUNER";
			arr_CD2[123] = "CMD_DATABITS";
			arr_CD2[124] = "CMD_STOPBITS";
			arr_CD2[125] = "CMD_PARITY";
			arr_CD2[126] = "CMD_HSPACHANNELS";
			arr_CD2[127] = "CMD_SIO";
			arr_CD2[128] = "CMD_CONSTELLATION";
			arr_CD2[129] = "CMD_HIERARCHY";
			arr_CD2[130] = "CMD_GUARDINTERVAL";
			arr_CD2[131] = "CMD_FFT";
			arr_CD2[132] = "CMD_CARRIERSMODE";
			arrFieldSymbols[0] = "MANDATORY";
			arrFieldSymbols[1] = "OPTIONAL";
			arrFieldSymbols[2] = "IN_INPUT";
			arrFieldSymbols[3] = "OUT_OF_INPUT";
			arrFieldSymbols[4] = "IN_TABLE";
			arrFieldSymbols[5] = "OUT_OF_TABLE";
			arrFieldSymbols[6] = "DISABLE"; 
			arrFieldSymbols[7] = "ENABLE"; 
			arrFieldSymbols[8] = "ACTIVATE"; 
			arrFieldSymbols[9] = "NO_ACTIVATE";
			arrFieldSymbols[10] = "MAIN";
			arrFieldSymbols[11] = "IMMEDIATE";
			arrFieldSymbols[12] = "IN_SECOND";
			arrFieldSymbols[13] = "IN_M_SECOND";
			arr_CD10[0] = "NT_RESETERROR";
			arr_CD10[1] = "NT_POWERERROR";
			arr_CD10[2] = "NT_CLOCK_ERR";
			arr_CD10[3] = "NT_COMMERROR";
			arr_CD10[4] = "NT_HOSTERR";
			arr_CD10[5] = "NT_ESTIMATEERROR";
			arr_CD10[6] = "NT_CONFIGUREERROR";
			arr_CD10[7] = "NT_OVRERROR";
			arr_CD10[8] = "NT_NOSERVICEERR";
			arr_CD10[9] = "NT_BUFFERREADERROR";
			arr_CD10[10] = "NT_BUFFERWRITEERROR";
			arr_CD10[11] = "NT_REGISTERERROR";
			arr_CD10[12] = "NT_DEMODERROR";
			arr_CD10[13] = "NT_FOSKFAIL";
			arr_CD10[14] = "NT_BCGDEMODERROR";
			arr_CD10[15] = "NT_SDRERROR";
			arr_CD10[16] = "NT_PROCERROR";
			arr_CD10[17] = "NT_MCTALIVE";
			arr_CD10[18] = "NT_READPOSTSTATUSERROR";
			arr_CD10[19] = "NT_KNOBERRROR";
			arr_CD10[20] = "NT_ENCODERERROR";
			arr_CD10[21] = "NT_AUDIOREADERROR";
			arr_CD10[22] = "NT_AUDIOMEDLEVEL";
			arr_CD10[23] = "NT_NOSYNCH";
			arr_CD10[24] = "NT_PREAMBLEERR";
			arr_CD10[25] = "NT_OUTOFBAUDRANGE";
			arr_CD10[26] = "NT_PRECHANGERROR";
			arr_CD10[27] = "NT_POSTCHANGERROR";
			arr_CD10[28] = "NT_SYNCHWORDERROR";
			arr_CD10[29] = "NT_POSTSTATUSERROR";
			arr_CD10[30] = "NT_LEVEL";
			arr_CD10[31] = "NT_COMMANDERROR";
			arr_CD10[32] = "NT_UARTERROR";
			arr_CD10[33] = "NT_TWERROR";
			arr_CD10[34] = "NT_MCALIVEERROR";
			arr_CD10[35] = "NT_MCFATALERROR";
			arr_CD10[36] = "NT_MCSECTIONERROR";
			arr_CD10[37] = "NT_READCONFIG";
			arr_CD10[38] = "NT_WRITECONFIG";
			arr_CD10[39] = "NT_GPIOREQUESTLOST";
			arr_CD10[40] = "NT_BOARDUNKNOWN";
			arr_CD10[41] = "NT_FAULTCLAMPOUTPUTLEVEL";
			arr_CD10[42] = "NT_PROCESSOUTPUTLEVEL";
			arr_CD10[43] = "NT_FPGAERROR";
			arr_CD10[44] = "NT_TASTAC";
			arr_CD10[45] = "NT_ARCEXHAUSTIONERROR";
			arr_CD10[46] = "NT_TDCERROR";
			arr_CD10[47] = "NT_DMA";
			arr_CD10[48] = "NT_HSPA_DEMOD_ERROR";
			arr_CD10[49] = "NT_READTAM";
			arr_CD10[50] = "NT_WRONG_CODE_CHECK";
			arr_CD10[51] = "NT_RF_EXT_ERR";
			arr_CD10[52] = "NT_NOT_VALID_DEVICE_NAME";
			arr_CD10[53] = "NT_EXT_EEPROM";
			arr_CD10[54] = "NT_SERVIZIO_INVALIDO";
			arr_CD10[55] = "NT_SEGNALE_INVALIDO";
			arr_CD10[56] = "NT_LOG_GENERIC_ERROR";
			arr_CD10[57] = "NT_INVALID_DEVICE_ID";
			arr_CD10[58] = "NT_MANDATORY_RESET";
			arr_CD10[59] = "NT_OVERINPUT_LEVEL";
			arr_CD10[60] = "NT_RESERVED_ERR_TABLE_CHECK";
			arr_CD10[61] = "NT_BOARD_TYPE_CHANGED";
			arr_CD10[62] = "NT_BOARD_SELECT_ERROR";
  }
	}
}
