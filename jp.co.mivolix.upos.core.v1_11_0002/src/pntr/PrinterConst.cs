namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Printer Class UPOS Constants.
	/// </summary>
	public class PrinterConst
	{

		#region Structure
		/// <summary>
		/// Station for the current operation.
		/// </summary>
		public const int PTR_STATION_RECEIPT = 0;
		/// <summary>
		/// Station values follow the UPOS numbering. Receipt is 0 and journal is 2, which
		/// CommonRollState relies on.
		/// </summary>
		public const int PTR_STATION_SLIP = 1;
		public const int PTR_STATION_JOURNAL = 2;
		public const int PTR_STATION_VALIDATION = 3;
		public const int PTR_STATION_SLIP_REVERSE = 4;
		public const int PTR_STATION_CHECKSCANNER = 5;
		public const int PTR_STATION_MICR = 6;
		public const int PTR_STATION_DISPLAY = 7;
		public const int PTR_STATION_DRAWER = 8;
		public const int PTR_STATION_EJ = 9;
		/// <summary>
		/// -1 marks that no station is selected.
		/// </summary>
		public const int PTR_STATION_NOSELECT = -1;
		#endregion

		#region International Character

		/// <summary>
		/// setInternationalCharacter character set.
		/// </summary>
		public const int PTR_INTERNATIONAL_CHAR_USA = 0;					//U.S.A.
		/// <summary>
		/// These values are passed to the printer's international character setting. 0 is U.S.A.
		/// and the list runs up to 17, Farsi.
		/// </summary>
		public const int PTR_INTERNATIONAL_CHAR_FRANCE = 1;				//France
		public const int PTR_INTERNATIONAL_CHAR_GERMANY = 2;				//Germany
		public const int PTR_INTERNATIONAL_CHAR_UK = 3;					//U.K.
		public const int PTR_INTERNATIONAL_CHAR_DENMARK1 = 4;				//Denmark 1
		public const int PTR_INTERNATIONAL_CHAR_SWEDEN = 5;				//Sweden
		public const int PTR_INTERNATIONAL_CHAR_ITALY = 6;				//Italy
		public const int PTR_INTERNATIONAL_CHAR_SPAIN1 = 7;				//Spain 1
		public const int PTR_INTERNATIONAL_CHAR_JAPAN = 8;				//Japan
		public const int PTR_INTERNATIONAL_CHAR_NORWAY = 9;				//Norway
		public const int PTR_INTERNATIONAL_CHAR_DENMARK2 = 10;			//Denmark II
		public const int PTR_INTERNATIONAL_CHAR_SPAIN2 = 11;				//Spain II
		public const int PTR_INTERNATIONAL_CHAR_LATIN_AMERICA = 12;		//Latin America
		public const int PTR_INTERNATIONAL_CHAR_KOREA = 13;				//Korea
		public const int PTR_INTERNATIONAL_CHAR_SLOVENIA = 14;			//Slovenia/Croatian
		public const int PTR_INTERNATIONAL_CHAR_CHINA = 15;				//China
		public const int PTR_INTERNATIONAL_CHAR_VIETNAMESE = 16;			//Vietnamese
		public const int PTR_INTERNATIONAL_CHAR_FARSI = 17;				//Farsi
		#endregion

		/// <summary>
		/// The extension code of sequence error.
		/// </summary>
		public const int PTRSTATEEXT = 1000;

		// The transaction print controls CommonTransactionPrint names (the values core v1_14_0001T1 and UPOS give them).
		public const int PTR_TP_TRANSACTION = 11;
		public const int PTR_TP_NORMAL = 12;

		// The rotations and the Unicode character set that the rotate-print classes name (UPOS numbers).
		public const int PTR_RP_NORMAL = 0x0001;
		public const int PTR_RP_RIGHT90 = 0x0101;
		public const int PTR_RP_LEFT90 = 0x0102;
		public const int PTR_RP_BARCODE = 0x1000;
		public const int PTR_RP_BITMAP = 0x2000;
		public const int PTR_CS_UNICODE = 997;

		// The input error the check scanner's ScanningControl tests (1, as core v1_14_0001m's ScanningControl tests it).
		public const int PTR_IE_UNRECOVERABLE_ERROR = 1;

	}
}
