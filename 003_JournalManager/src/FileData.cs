/*
 * Small file helpers: creating a folder, reading a file into a caller's buffer, loading key=value
 * settings into global.Init, and taking a journal name from a path. Only ini_file_load writes
 * shared state. Any setting it does not find keeps the default set in global.
 */
using System;
using System.IO;

namespace JournalManager
{
    public static class FileData
    {
   	   
	  /// <summary>
	  /// Creates the folder along with any missing parents. It returns true whenever it returns; a
	  /// failure to create throws instead.
	  /// </summary>
	  public  static bool FolderSetting(string inst_dir)
	   {
	       if(!Directory.Exists(inst_dir)){
	          Directory.CreateDirectory(inst_dir);
	       }
	       return true; 
	   }

	  /// <summary>
	  /// Reads at most size bytes into buff, which must hold that many, and returns the count. It
	  /// returns -1 when a single Read delivers fewer bytes than asked. A 5000-byte file with size
	  /// 4096 returns 4096. A missing file throws.
	  /// </summary>
	  public static int ReadData(string file, byte []buff,int size)
	  {
	    FileStream oS = new FileStream( file, FileMode.Open, FileAccess.Read );
	    Int32 file_size = (Int32)(oS.Length);
	     if(file_size > size){
	        file_size = size;
	      }
	     Int32 read_size = oS.Read( buff, 0, file_size );
	     int status;
	     if(file_size != read_size)
	     {
	       status = -1;
	     }else{
	       status = file_size;
	     }
	     oS.Dispose();
	     return status;
	  }
	  	  
	  public static string GetInifile()
	  {
	    return global.INIFILE_NAME;
	  }
    

	   /// <summary>
	   /// Returns the file size, or -1 when the file cannot be opened or is read short.
	   /// </summary>
	   public static int ini_file_load(string file)
	   {
	      FileStream iStream;
	      Int32 file_size;
	      Int32 read_size;
	      byte []buff;
	      try{
	        iStream = new FileStream( file, FileMode.Open, FileAccess.Read );
	        file_size = (Int32)(iStream.Length);
	        buff = new byte[file_size];
	           
	       }catch(Exception){
	          return -1;
	       }
	       read_size = iStream.Read( buff, 0, file_size );
	       if(file_size != read_size)
	       {
	        return -1;
	       } 
	       iStream.Dispose();
	       // The text is decoded as Shift_JIS and split on line feeds only. A carriage return left
	       // on a value is trailing white space, which int.Parse accepts.
	       string []lines = System.Text.Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n');
	      
	       foreach(string l in lines){
	         string []items = l.Split('=');
	         // Parsing stops at the first line that does not split into exactly two parts, a blank
	         // final line included, and every later line is ignored.
	         if(items.Length != 2){
	            break;
	          }
	          int v;
	          // Keys compare case-sensitively. A value that is not an integer stores 0, and
	          // unknown keys are skipped.
	          if(items[0].CompareTo("initialize")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Initialize = v;
	          }
	           if(items[0].CompareTo("paper")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Paper = v;
	          }
	          if(items[0].CompareTo("width")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Width = v;
	          }else if(items[0].CompareTo("reverse")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Reverse = v;
	          }else if(items[0].CompareTo("density")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Density = v;
	          }else if(items[0].CompareTo("compress")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Compress = v;
	          }else if(items[0].CompareTo("watermark")==0){
	            try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.WaterMark = v;
	         }else if(items[0].CompareTo("journal")==0){
	             try{
	              v = int.Parse(items[1]);
	            }catch(Exception){
	              v = 0;
	            }
	            global.Init.Journal= v;
	          }
	       }


	      return file_size;
	   }

	  /// <summary>
	  /// Only a path of exactly six backslash-separated parts gives a name: the fifth and sixth
	  /// parts joined with no separator, so C:\a\b\c\d\e gives de. Any other count returns an empty
	  /// string.
	  /// </summary>
	  public static string getJournalFileName(string full)
	  {
		 string filename = "";
         string[] ss_data = full.Split('\\');
         if(ss_data.Length == 6)
           {
             filename = ss_data[4]+ss_data[5];
           }

	     return filename;
	  }

	}
}
