/*
 * Turns printer data into pictures. It decodes a journal byte stream of raster, feed and tone
 * commands onto an 832 by 3200 dot canvas and returns a half-size preview. It also packs a
 * monochrome bitmap into one-bit rows for a logo slot file, reads that file's header back, and
 * turns colour images into black and white. The decoder uses the static width
 * JournalManager.prn_width, in bytes per line, which the four-argument JournalImage sets before
 * each run. Tone commands add into the static accumulators below, and those totals are drawn only
 * when a later feed or raster flushes them, so that state carries from command to command and from
 * call to call.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace JournalManager
{
    public static partial class ImageData
    {

    /// <summary>
    /// Packs each row of bmp into line_size bytes, leftmost pixel in the high bit, one row after
    /// another; data needs line_size times Height bytes. A bit is set when the pixel is not exactly
    /// opaque black by ARGB value, and bits past the image width stay 0. With width 10 and
    /// line_size 2, the second byte holds x 8 and 9 in 0x80 and 0x40.
    /// </summary>
    static public bool GetBitmap(Bitmap bmp, int line_size, ref byte [] data)
    {
      int idx = 0;
      for(int y=0;y<bmp.Height;y++)
      {
        for(int x=0;x<line_size*8;x+=8)
        {
          byte dat = 0x00;
          for(int i=0; i<8;i++){
            if((x+i)<bmp.Width){
               Color col = bmp.GetPixel(x+i, y);

               if(col.ToArgb() != Color.Black.ToArgb()){
                 dat |= (byte)(0x80>>i);
               }
            }
          }
          data[idx++] = dat;  
        }
      }
      return true;
    }


    /// <summary>
    /// Returns a new bitmap of the same size in pure black and white. The matrix gives every
    /// channel the weighted luminance of red, green and blue, and the 0.5 threshold then pushes
    /// each channel to 0 or full. Pure red gives about 0.299, under the threshold, so it turns
    /// black.
    /// </summary>
    static public Bitmap TrueToMono(Bitmap sourceImage)
    {
         float[][] ptsArray ={
        new float[] {0.298912f, 0.298912f, 0.298912f, 0, 0},
        new float[] {0.586611f, 0.586611f, 0.586611f, 0, 0},
        new float[] {0.114478f, 0.114478f, 0.114478f, 0, 0},
        new float[] {0, 0, 0, 1, 0},
        new float[] {0, 0, 0, 0, 1}};

       ColorMatrix clrMatrix = new ColorMatrix(ptsArray);
       ImageAttributes imgAttributes = new ImageAttributes();
        imgAttributes.SetColorMatrix(clrMatrix);
       imgAttributes.SetThreshold(0.5f);
         int width  = sourceImage.Width;
         int height = sourceImage.Height;
        Bitmap bm = new Bitmap(width, height);
        using (Graphics gra = Graphics.FromImage(bm)) {
            Rectangle dstRect = new Rectangle(0, 0, width, height);
            gra.DrawImage(sourceImage, dstRect, 0, 0, width, height,
                GraphicsUnit.Pixel, imgAttributes);
        }
        imgAttributes.Dispose();
        return bm;
    }

    /// <summary>
    /// Shared tone state. proc_tone marks that proc_color, one cell per column of the 832-dot
    /// canvas, holds tone to draw. proc_color_8 holds up to 24 such rows for the multi-row tone
    /// command, tone_table_8 holds the three values it adds, and tone_step_8 holds its row count.
    /// </summary>
    public static bool proc_tone = true;
    public static int [] proc_color = new int[832];
    public static int [] proc_color_8 = new int[19968];
    public static int [] tone_table_8 = new int[3];
    public static int tone_step_8 = 0;



    /// <summary>
    /// Draws pending one-row tone at row py, then zeroes the accumulator. Feed and raster commands
    /// call this first, so tone lands on the row where it was collected. proc_tone starts true, so
    /// the first call also paints row 0.
    /// </summary>
    static public void ToneBufferClear(Graphics graph, int py)
    {
      if(proc_tone){
        ToneBufferOutput_16( graph, py );
        proc_tone = false;
      }
      for(int sx=0;sx<832;sx++)
      {
        proc_color[sx] = 0;      
      }  
    }

    /// <summary>
    /// Maps each column's total to one of sixteen greys, darker for larger totals. A total of 100
    /// passes 91 and gives grey 112; anything under 40 is white, and 250 or more is black. Every
    /// column is painted, white included, so this overwrites dots already on row py.
    /// </summary>
    static public void ToneBufferOutput_16(Graphics graph, int py)
    {
      for(int sx=0;sx<832;sx++)
      {
        SolidBrush brush = null;
        Rectangle r1 = new Rectangle(0,0,1,1);
        int color = proc_color[sx];
        r1.X = sx;
        r1.Y = py;
        if(color>=250){
          brush = new SolidBrush(Color.Black);
        }else if(color>=200){
          brush = new SolidBrush(Color.FromArgb(255, 16, 16, 16));
        }else if(color>=170){
          brush = new SolidBrush(Color.FromArgb(255, 32, 32, 32));
        }else if(color>=150){
          brush = new SolidBrush(Color.FromArgb(255, 48, 48, 48));
        }else if(color>=130){
          brush = new SolidBrush(Color.FromArgb(255, 64, 64, 64));
        }else if(color>=116){
          brush = new SolidBrush(Color.FromArgb(255, 80, 80, 80));
        }else if(color>=103){
         brush = new SolidBrush(Color.FromArgb(255, 96, 96, 96));
        }else if(color>=91){
         brush = new SolidBrush(Color.FromArgb(255, 112, 112, 112));
        }else if(color>=82){
         brush = new SolidBrush(Color.FromArgb(255, 128, 128, 128));
        }else if(color>=74){
         brush = new SolidBrush(Color.FromArgb(255, 144, 144, 144));
        }else if(color>=66){
          brush = new SolidBrush(Color.FromArgb(255, 160, 160, 160));
        }else if(color>=58){
         brush = new SolidBrush(Color.FromArgb(255, 176, 176, 176));
        }else if(color>=51){
          brush = new SolidBrush(Color.FromArgb(255, 192, 192, 192));
        }else if(color>=44){
         brush = new SolidBrush(Color.FromArgb(255, 208, 208, 208));
        }else if(color>=40){
         brush = new SolidBrush(Color.FromArgb(255, 224, 224, 224));
        }else{
         brush = new SolidBrush(Color.White);
        }
        graph.FillRectangle(brush, r1);
        brush.Dispose();
      }  
    }
 
    /// <summary>
    /// The same grey mapping as ToneBufferOutput_16, over tone_step_8 rows from py down, where row
    /// snum starts at offset 832 times snum.
    /// </summary>
    static public void ToneBufferOutput_8(Graphics graph, int py)
    {
      for(int snum=0;snum<tone_step_8;snum++){
      for(int sx=0;sx<832;sx++)
      {
        SolidBrush brush = null;
        Rectangle r1 = new Rectangle(0,0,1,1);
        int color = proc_color_8[832*snum+sx];
        r1.X = sx;
        r1.Y = py+snum;
        if(color>=250){
          brush = new SolidBrush(Color.Black);
        }else if(color>=200){
          brush = new SolidBrush(Color.FromArgb(255, 16, 16, 16));
        }else if(color>=170){
          brush = new SolidBrush(Color.FromArgb(255, 32, 32, 32));
        }else if(color>=150){
          brush = new SolidBrush(Color.FromArgb(255, 48, 48, 48));
        }else if(color>=130){
          brush = new SolidBrush(Color.FromArgb(255, 64, 64, 64));
        }else if(color>=116){
          brush = new SolidBrush(Color.FromArgb(255, 80, 80, 80));
        }else if(color>=103){
         brush = new SolidBrush(Color.FromArgb(255, 96, 96, 96));
        }else if(color>=91){
         brush = new SolidBrush(Color.FromArgb(255, 112, 112, 112));
        }else if(color>=82){
         brush = new SolidBrush(Color.FromArgb(255, 128, 128, 128));
        }else if(color>=74){
         brush = new SolidBrush(Color.FromArgb(255, 144, 144, 144));
        }else if(color>=66){
          brush = new SolidBrush(Color.FromArgb(255, 160, 160, 160));
        }else if(color>=58){
         brush = new SolidBrush(Color.FromArgb(255, 176, 176, 176));
        }else if(color>=51){
          brush = new SolidBrush(Color.FromArgb(255, 192, 192, 192));
        }else if(color>=44){
         brush = new SolidBrush(Color.FromArgb(255, 208, 208, 208));
        }else if(color>=40){
         brush = new SolidBrush(Color.FromArgb(255, 224, 224, 224));
        }else{
         brush = new SolidBrush(Color.White);
        }
        graph.FillRectangle(brush, r1);
        brush.Dispose();
      } 
      }
    }

    /// <summary>
    /// Reads print_data one command at a time and draws at the current row, line; a byte that
    /// starts no known command is skipped. Decoding stops at print_size or once line reaches the
    /// canvas height. Reading past the array throws.
    /// </summary>
    static public Bitmap JournalImage(byte [] print_data, int print_size)
    {
      int data_index=0;
      int line = 0;
      byte dat;

      using Bitmap bmp = new Bitmap( 832, 3200);
      using Graphics graph = Graphics.FromImage(bmp);

      graph.Clear(Color.White);
	  ToneBufferClear(graph, line );

      while(data_index < print_size )
	  {      

        dat = print_data[data_index++];  
        // 0x12 commands: 0x7E skips one byte, 0x76 is a row-coded raster, and x, y and z handle
        // tone.
        if(dat == 0x12){

	 		dat = print_data[data_index++];  

	 		if(dat == 0x7E){
	    			dat = print_data[data_index++];  
 	 		}else if(dat == 0x76){	
             		int J_height, J_type, size, i, j, y;
		  		byte cpy;
                byte []pline = new byte[ JournalManager.prn_width ];
				byte []cline = new byte[ JournalManager.prn_width ];
				byte d1;

				Rectangle r1 = new Rectangle(0,0,1,1);

		  		// Raster block: a row count, then a type byte for each row. Type 0 is run-length
		  		// coded, 1 is a blank row and 3 patches the row before. Any other type repeats the
		  		// row before unchanged, since pline keeps its bytes.
		  		J_height = print_data[data_index++];
          		for(y=0;y<J_height;y++){	 

	    			J_type = print_data[data_index++];
            			if(J_type == 0){
					for(int i2=0;i2<JournalManager.prn_width;i2++){
                				pline[i2] = 0;
					}
					j = size = 0;
					for(int i2=0;i2<128;i2++){
               		 			dat = print_data[data_index++];  
                				// With the high bit set, the next byte repeats (low seven bits +
                				// 1) times, so 0x83 0xFF gives four 0xFF. Otherwise dat literal
                				// bytes follow, so 0x02 0xAA 0x55 gives two. Bytes past the line
                				// width are consumed but dropped. The row ends at the line width
                				// or after 128 control bytes.
                				if((dat&0x80) != 0){
                   					size = (dat&0x7F) + 1;
					 				cpy = print_data[data_index++];
						 			for(i=0;i<size;i++){
							 			if(j < pline.Length){
							 				pline[j] = cpy;
							 			}
							 			j++;
						 			}
                				}else{
                  					size = dat;      
						 			for(i=0;i<size;i++){
						 				if(j < pline.Length){
						 					pline[j] = print_data[data_index];
						 				}
						 				data_index++;
						 				j++;
						 			}
			      				}
                				if(j >= JournalManager.prn_width) break;
           	 				}
	 			}else if (J_type == 1){
					for(int i2=0;i2<JournalManager.prn_width;i2++){
                				pline[i2] = 0;
					}
           	 			}else if(J_type == 3){

                				// Patch: pairs of column index and byte value, ended by a byte
                				// with the high bit set or after 128 pairs. An index beyond the
                				// line is read but ignored. In a block's first row the patch
                				// applies to a blank row.
                				for(int i2=0;i2<128;i2++){
                    				dat = print_data[data_index++];  
                    				if((dat&0x80) != 0){
                      					break;
                    				}
                    				if(dat < pline.Length){
                    					pline[dat] = print_data[data_index];
                    				}
                    				data_index++;
                 			}
           		 	}
           		 	r1.Y = line+y;
           		 	for(int x=0; x<JournalManager.prn_width;x++)
           		 	{
             			d1 = pline[x];
             			for(i=0;i<8;i++){
               			if((d1&(0x80 >> i) )!= 0){
                 			r1.X = x*8+i;
                 			graph.FillRectangle(Brushes.Black, r1);
               				}
             			}
           		 	}
           		 	for(int x=0; x<JournalManager.prn_width;x++)
           		 	{
             			cline[x] = pline[x];
           		 	}
           		 	if((line+y)>=bmp.Height){
              				break;
           		 	}

          		}
          		// Passing the canvas bottom moves line only by the rows already handled and ends
          		// decoding altogether.
          		if((line+y)>=bmp.Height){
              			line += y;
              			break;
          		}
          		line += J_height;
	  			ToneBufferClear(graph, line );
        		}else if(dat == 'x'){
	   		 	int J_tncnt, J_tnsiz, i, si;
           		 	byte cpy;

           		 	byte []pline = new byte[ JournalManager.prn_width ];

	   		 	proc_tone = true;
           		 	J_tncnt = print_data[data_index++];   //tone_number
           		 	J_tnsiz = print_data[data_index++];   //tone_width

           		 	for(i=0;i<J_tnsiz;i++)
           		 	{
            			if(i < pline.Length){
            				pline[i] = print_data[data_index];
            			}
            			data_index++;
           		 	}
           		 	for(i=0;i<J_tnsiz && i<pline.Length;i++){
             			cpy = pline[i];
             			for(si=0;si<8;si++){
                			if((cpy&(0x80 >> si) )!= 0 && (i*8+si) < proc_color.Length){
                  				proc_color[i*8+si] += J_tncnt;
                			}
             			}
           		 	}
        		 }else if(dat == 'y'){
	   		 	// Multi-row tone: a width in bytes, capped at prn_width; a row count, capped at
	   		 	// 24; then three planes of rows, each adding its tone_table_8 value where a bit is
	   		 	// set. With a table of 100, 80, 50, a dot set in planes 0 and 2 totals 150, grey
	   		 	// 48. It is drawn at once and line moves down by the row count. Cells stay within
	   		 	// their own row only while prn_width is at most 104 bytes.
	   		 	int J_tndat;
				int width;
				int tone_table;
		   		int i,i2,i3,si;
           		 	byte cpy;

           		 	byte []pline = new byte[ JournalManager.prn_width ];

				for(i2=0;i2<proc_color_8.Length;i2++){
					proc_color_8[i2] = 0;
				}

           		 	J_tndat      = print_data[data_index++];   //width
           		 	if(J_tndat > JournalManager.prn_width){
					J_tndat = JournalManager.prn_width;
				}
           		 	width        = J_tndat;
           		 	J_tndat      = print_data[data_index++];   //step
           		 	if(J_tndat > 24){
					J_tndat = 24;
				}
           		 	tone_step_8  = J_tndat;

				for(i3=0;i3<3;i3++){
           		 		tone_table   = tone_table_8[i3];
           		 		for(i=0;i<tone_step_8;i++)
           		 		{
            					for(i2=0;i2<width;i2++){
            						pline[i2] = print_data[data_index++];  
						}
            					for(i2=0;i2<width;i2++){
              						cpy = pline[i2];
              						for(si=0;si<8;si++){
                						if((cpy&(0x80 >> si) )!= 0){
                  							proc_color_8[832*i+i2*8+si] += tone_table;
                							}
              						}
            					}
           		 		}
				}
	        	  	ToneBufferOutput_8( graph, line );
	        	  	line += tone_step_8;
           	 	}else if(dat == 'z'){    //::tone_table
	   		 	// Loads the three plane values for later y commands. Until one arrives they are 0,
	   		 	// so y draws white.
	   		 	for(int i=0;i<3;i++){
           		 		tone_table_8[i] = print_data[data_index++];
				}
        		 }
        	}else if(dat == 0x1b){
        		// ESC commands, each flushing pending tone first: J feeds forward n rows, j feeds
        		// back n rows but no higher than row 0, and b draws v1 bytes per row for a 16-bit
        		// row count.
        		dat = print_data[data_index++];  

        		if(dat == 0x4A){
             		dat =  print_data[data_index++];
             		ToneBufferClear(graph, line );
	         		line += dat;
	         		if(line >= 3200){
        		    		break;
	         		}
        		}else if( dat == 0x6a){
	   		 	dat = print_data[data_index++];
             		ToneBufferClear(graph, line );
	         		line -= dat;
                 	if(line < 0){
			     		line = 0;
				}
        		}else if( dat == 0x62){

           		 	int v1,v2,v3,s1,s2,si;

           		 	Rectangle r1 = new Rectangle(0,0,1,1);

             		ToneBufferClear(graph, line );

				v1 = print_data[data_index++];
             		v2 = print_data[data_index++];
             		v3 = print_data[data_index++];
             		// The row count is v2 plus v3 times 256: v2 0x2C and v3 0x01 give 300 rows.
             		v2 |= (v3<<8);
           		 	for(s1=0;s1<v2;s1++)
           		 	{
             			r1.Y = line+s1;
             			for(s2=0;s2<v1;s2++){
               			dat = print_data[data_index++];  
               			for(si=0;si<8;si++){
                 				if((dat & (0x80 >> si))!= 0){
                   					r1.X = s2*8+si;
                   					graph.FillRectangle(Brushes.Black, r1);
                 				}
               			}
             			}
             			if(r1.Y >= bmp.Height){
               			break;
             			}
           		 	}
           		 	// Passing the canvas bottom sets line to the row reached and ends decoding.
           		 	if(r1.Y >= bmp.Height){
                    line = r1.Y;
                    break;
             		}
             		line+= v2;
        		}
        	}else if(dat == 0x1C){
        		// FS O and FS P each take one more byte, which is skipped; other FS codes take
        		// nothing more.
        		dat = print_data[data_index++];  
        		if(dat == 'O'){
        		   dat = print_data[data_index++];  
        		}else if(dat == 'P'){
        		   dat = print_data[data_index++];  
        		}

           
		}
      }

    
       // Data that advances less than two rows still gives a preview, one row high.
       Bitmap bmp2 = new Bitmap( 416, System.Math.Max(1, line/2));
       Graphics graph2 = Graphics.FromImage(bmp2);
       graph2.DrawImage( bmp, new Rectangle( 0, 0, 416, 3200/2 ), 0, 0, 832, 3200, GraphicsUnit.Pixel);

       graph.Dispose();
       graph2.Dispose();
      return bmp2;
    }
 

    // The preview for a printer prn_width dots wide: the decoder above with lines of
    // prn_width / 8 bytes. prn_height is not needed: the decoder's canvas holds 3200 dots. Data
    // that ends inside a command gives null.
    static public Bitmap JournalImage(int prn_width, int prn_height, byte [] print_data, int print_size)
    {
      // Sets the shared line width in bytes before decoding, so 832 dots give 104. The value stays
      // set after the call.
      JournalManager.prn_width = prn_width / 8;
      try{
        // print_size is capped at the array length, so no command starts past the end.
        return JournalImage(print_data, System.Math.Min(print_size, print_data.Length));
      }catch(System.Exception){
        return null;
      }
    }

    // A logo slot file: the width in bytes of eight dots and the height in dots (16 bits, little
    // endian), the rows (1 = dot printed), then the output type and the conversion pattern.
    static public bool ReadImageInfo(string file, ref int width, ref int height, ref int out_type, ref int conv_pattern)
    {
      // Returns false, leaving every output unchanged, when the file is missing or shorter than
      // four bytes.
      if(!System.IO.File.Exists(file)) return false;
      byte [] data = System.IO.File.ReadAllBytes(file);
      if(data.Length < 4) return false;
      width = data[0] | (data[1] << 8);
      height = data[2] | (data[3] << 8);
      // The rows take width times height bytes: width 48 and height 100 put out_type at offset
      // 4804 and need at least 4806 bytes. width and height are already set when this check fails.
      int tail = 4 + width * height;
      if(data.Length < tail + 2) return false;
      out_type = data[tail];
      conv_pattern = data[tail + 1];
      return true;
    }

    static public void WriteImageToFile(string file, Bitmap mono, bool reverse, int out_type, int conv_pattern)
    {
      // Rounds the width up to whole bytes, so 383 dots take 48.
      int line_size = (mono.Width + 7) / 8;
      int size = line_size * mono.Height;
      byte [] data = new byte[4 + size + 2];
      byte [] rows = new byte[size];
      // GetBitmap sets the bit of every dot that is not black.
      GetBitmap(mono, line_size, ref rows);
      for(int i=0;i<size;i++){
        // reverse inverts every byte, padding bits past the width included.
        data[4 + i] = reverse ? (byte)~rows[i] : rows[i];
      }
      // Sizes are stored as 16-bit little-endian values, as ReadImageInfo reads them. out_type and
      // conv_pattern keep only their low byte.
      data[0] = (byte)line_size; data[1] = (byte)(line_size >> 8);
      data[2] = (byte)mono.Height; data[3] = (byte)(mono.Height >> 8);
      data[4 + size] = (byte)out_type; data[5 + size] = (byte)conv_pattern;
      System.IO.File.WriteAllBytes(file, data);
    }

    // Copies the top height rows of a 1bpp indexed image, which Graphics cannot draw on.
    static public Bitmap Create1bppImage(Bitmap src, int height)
    {
      // height must not exceed src.Height, and src must be 1bpp indexed for LockBits to succeed.
      // Rows are copied as raw bits, so the palette is copied too for the bits to keep their
      // colours.
      Bitmap dst = new Bitmap(src.Width, height, PixelFormat.Format1bppIndexed);
      dst.Palette = src.Palette;
      Rectangle rect = new Rectangle(0, 0, src.Width, height);
      BitmapData sd = src.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
      BitmapData dd = dst.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
      // The two strides can differ; copying the shorter length keeps each copy inside both rows.
      byte [] line = new byte[System.Math.Min(sd.Stride, dd.Stride)];
      for(int y=0;y<height;y++){
        System.Runtime.InteropServices.Marshal.Copy(sd.Scan0 + y * sd.Stride, line, 0, line.Length);
        System.Runtime.InteropServices.Marshal.Copy(line, 0, dd.Scan0 + y * dd.Stride, line.Length);
      }
      src.UnlockBits(sd);
      dst.UnlockBits(dd);
      return dst;
    }

    // Halftone of a colour or grey image into black and white dots: pattern 0 an ordered 4x4
    // dither, 1 error diffusion, 2 a plain threshold.
    static public Bitmap ami10_convert(Bitmap src, int pattern)
    {
      // 4x4 ordered-dither order. A value b gives the threshold (b + 0.5) times 16, from 8 to 248.
      // At x 1, y 0 the value 8 gives 136, so luminance 130 turns black.
      int [] bayer = { 0, 8, 2, 10, 12, 4, 14, 6, 3, 11, 1, 9, 15, 7, 13, 5 };
      int w = src.Width, h = src.Height;
      float [,] lum = new float[w, h];
      for(int y=0;y<h;y++) for(int x=0;x<w;x++){
        Color c = src.GetPixel(x, y);
        // Transparent pixels count as white; other pixels use the same weights as TrueToMono.
        lum[x, y] = (c.A == 0) ? 255 : c.R * 0.298912f + c.G * 0.586611f + c.B * 0.114478f;
      }
      Bitmap dst = new Bitmap(w, h);
      for(int y=0;y<h;y++) for(int x=0;x<w;x++){
        // Any pattern other than 0 uses the fixed threshold 128, so values other than 0 and 1
        // behave like 2.
        float limit = (pattern == 0) ? (bayer[(y & 3) * 4 + (x & 3)] + 0.5f) * 16 : 128;
        bool white = lum[x, y] >= limit;
        dst.SetPixel(x, y, white ? Color.White : Color.Black);
        if(pattern == 1){
          // Error diffusion passes the rounding error to unvisited neighbours in 7, 3, 5 and 1
          // sixteenths. Luminance 100 turns black with error 100 and adds 43.75 to the pixel on
          // its right.
          float err = lum[x, y] - (white ? 255 : 0);
          if(x + 1 < w) lum[x + 1, y] += err * 7 / 16;
          if(y + 1 < h){
            if(x > 0) lum[x - 1, y + 1] += err * 3 / 16;
            lum[x, y + 1] += err * 5 / 16;
            if(x + 1 < w) lum[x + 1, y + 1] += err / 16;
          }
        }
      }
      return dst;
    }

    }
 
}
