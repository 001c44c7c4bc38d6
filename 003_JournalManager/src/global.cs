/*
 * Shared static state: the settings record that ini_file_load fills, file and folder names, and
 * the strings shown to the user. Initialize picks those strings by SelectLang, so SelectLang must
 * be set before Initialize is called. Until Initialize runs, the message strings are null.
 */
namespace JournalManager
{
    class global 
    {

       /// <summary>
       /// One integer for each settings key of the ini file. A key missing from the file keeps the
       /// value from Init's initializer.
       /// </summary>
       public struct InitData
       {
         public int Initialize; 
         public int Density;    
         public int Paper;     
         public int Width;      
         public int Reverse;    
         public int Compress;   
         public int WaterMark;  
         public int Journal;    

         public InitData(int _Initialize, int _Density,
                         int _Paper, int _Width,
                         int _Reverse, int _Compress,
                         int _WaterMark, int _Journal) {
                 Initialize = _Initialize;
                 Density = _Density;
                 Paper = _Paper;
                 Width = _Width;
                 Reverse = _Reverse;
                 Compress = _Compress;
                 WaterMark = _WaterMark;
                 Journal = _Journal;
            }
        }
        
       /// <summary>
       /// Values before any file is read: Density 2 and Width 2, every other field 0.
       /// </summary>
       public static InitData Init  = new InitData(0,  2, 0, 2, 0, 0, 0, 0 );


        public static string SelectLang;
        public static string InstallDir;

	    public static string JOURNAL_NAME;

	    public static string INIFILE_NAME;
	    public static string INIDIR_NAME;
	    public static string INITIALIZE_INIFILE_NAME;
	    public static int PrinterType;

	    //  **** MESSAGE ****
        public static string MESSAGE_TYPE_ERROR_STRING;
        public static string MESSAGE_TYPE_QUESTION_STRING;
        public static string MESSAGE_OVERWRITE_STRING;
        public static string MESSAGE_NOTSELECT_STRING;
	    public static string MESSAGE_ILLEGAL_JOURNAL_DATA;
	    public static string MESSAGE_NO_JOURNAL_DATA;

	    public static string STRING_HOUR;
	    public static string STRING_MIN;
	    public static string STRING_SEC;
 
	    public static void Initialize()
	    {
	      // Only the exact string ja-JP selects Japanese; any other value, null included, gives
	      // English.
	      if(SelectLang == "ja-JP")
	      {
	        MESSAGE_TYPE_ERROR_STRING = "エラー";
	        MESSAGE_TYPE_QUESTION_STRING = "質問";
            MESSAGE_OVERWRITE_STRING  = "既にファイルが存在します。\n上書きしますか？";
            MESSAGE_NOTSELECT_STRING = "ファイルが選択されていません。";
	        MESSAGE_ILLEGAL_JOURNAL_DATA = "異常なジャーナルデータです。";
            MESSAGE_NO_JOURNAL_DATA = "ジャーナルデータが存在しません。";

		    STRING_HOUR = "時";
	        STRING_MIN = "分";
	        STRING_SEC = "秒";

	      }else{
	        MESSAGE_TYPE_ERROR_STRING = "Error";
	        MESSAGE_TYPE_QUESTION_STRING = "Question";
            MESSAGE_OVERWRITE_STRING  = "A file already exists.\nDoes it overwrite?";
            MESSAGE_NOTSELECT_STRING = "The file is not chosen.";
	        MESSAGE_ILLEGAL_JOURNAL_DATA = "Illegal journal data.";
            MESSAGE_NO_JOURNAL_DATA = "Journal data does not exist.";
	        // In English all three time labels are the same colon, where the Japanese set uses
	        // three different unit words.
	        STRING_HOUR = ":";
	        STRING_MIN = ":";
	        STRING_SEC = ":";
         }
	   }

    }
}
