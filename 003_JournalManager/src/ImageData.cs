using System.Drawing;
using System.Linq.Expressions;
using System.Drawing.Imaging;

namespace JournalManager
{
    public static class ImageData
    {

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
        return bm;
    }

    public static bool proc_tone = true;
    public static int [] proc_color = new int[832];
    public static int [] proc_color_8 = new int[19968];
    public static int [] tone_table_8 = new int[3];
    public static int tone_step_8 = 0;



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

    static public void ToneBufferOutput_16(Graphics graph, int py)
    {
      for(int sx=0;sx<832;sx++)
      {
        SolidBrush idx = null;
        Rectangle r1 = new Rectangle(0,0,1,1);
        int color = proc_color[sx];
        r1.X = sx;
        r1.Y = py;
        if(color>=250){
          idx = new SolidBrush(Color.Black);;
        }else if(color>=200){
          idx = new SolidBrush(Color.FromArgb(255, 16, 16, 16));;
        }else if(color>=170){
          idx = new SolidBrush(Color.FromArgb(255, 32, 32, 32));;
        }else if(color>=150){
          idx = new SolidBrush(Color.FromArgb(255, 48, 48, 48));;
        }else if(color>=130){
          idx = new SolidBrush(Color.FromArgb(255, 64, 64, 64));;
        }else if(color>=116){
          idx = new SolidBrush(Color.FromArgb(255, 80, 80, 80));;
        }else if(color>=103){
         idx = new SolidBrush(Color.FromArgb(255, 96, 96, 96));;
        }else if(color>=91){
         idx = new SolidBrush(Color.FromArgb(255, 112, 112, 112));;
        }else if(color>=82){
         idx = new SolidBrush(Color.FromArgb(255, 128, 128, 128));;
        }else if(color>=74){
         idx = new SolidBrush(Color.FromArgb(255, 144, 144, 144));;
        }else if(color>=66){
          idx = new SolidBrush(Color.FromArgb(255, 160, 160, 160));;
        }else if(color>=58){
         idx = new SolidBrush(Color.FromArgb(255, 176, 176, 176));;
        }else if(color>=51){
          idx = new SolidBrush(Color.FromArgb(255, 192, 192, 192));;
        }else if(color>=44){
         idx = new SolidBrush(Color.FromArgb(255, 208, 208, 208));;
        }else if(color>=40){
         idx = new SolidBrush(Color.FromArgb(255, 224, 224, 224));;
        }else{
         idx = new SolidBrush(Color.White);;
        }
        graph.FillRectangle(idx, r1);
      }  
    }
 
    static public void ToneBufferOutput_8(Graphics graph, int py)
    {
      for(int snum=0;snum<tone_step_8;snum++){
      for(int sx=0;sx<832;sx++)
      {
        SolidBrush idx = null;
        Rectangle r1 = new Rectangle(0,0,1,1);
        int color = proc_color_8[832*snum+sx];
        r1.X = sx;
        r1.Y = py+snum;
        if(color>=250){
          idx = new SolidBrush(Color.Black);;
        }else if(color>=200){
          idx = new SolidBrush(Color.FromArgb(255, 16, 16, 16));;
        }else if(color>=170){
          idx = new SolidBrush(Color.FromArgb(255, 32, 32, 32));;
        }else if(color>=150){
          idx = new SolidBrush(Color.FromArgb(255, 48, 48, 48));;
        }else if(color>=130){
          idx = new SolidBrush(Color.FromArgb(255, 64, 64, 64));;
        }else if(color>=116){
          idx = new SolidBrush(Color.FromArgb(255, 80, 80, 80));;
        }else if(color>=103){
         idx = new SolidBrush(Color.FromArgb(255, 96, 96, 96));;
        }else if(color>=91){
         idx = new SolidBrush(Color.FromArgb(255, 112, 112, 112));;
        }else if(color>=82){
         idx = new SolidBrush(Color.FromArgb(255, 128, 128, 128));;
        }else if(color>=74){
         idx = new SolidBrush(Color.FromArgb(255, 144, 144, 144));;
        }else if(color>=66){
          idx = new SolidBrush(Color.FromArgb(255, 160, 160, 160));;
        }else if(color>=58){
         idx = new SolidBrush(Color.FromArgb(255, 176, 176, 176));;
        }else if(color>=51){
          idx = new SolidBrush(Color.FromArgb(255, 192, 192, 192));;
        }else if(color>=44){
         idx = new SolidBrush(Color.FromArgb(255, 208, 208, 208));;
        }else if(color>=40){
         idx = new SolidBrush(Color.FromArgb(255, 224, 224, 224));;
        }else{
         idx = new SolidBrush(Color.White);;
        }
        graph.FillRectangle(idx, r1);
      } 
      }
    }

    static public Bitmap JournalImage(byte [] print_data, int print_size)
    {
      int data_index=0;
      int line = 0;
      byte dat;

      Bitmap bmp = new Bitmap( 832, 3200);
      Graphics graph = Graphics.FromImage(bmp);

      graph.Clear(Color.White);
	  ToneBufferClear(graph, line );

      while(data_index < print_size )
	  {      

        dat = print_data[data_index++];  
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
	   		 	for(int i=0;i<3;i++){
           		 		tone_table_8[i] = print_data[data_index++];
				}
        		 }
        	}else if(dat == 0x1b){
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
           		 	if(r1.Y >= bmp.Height){
                    line = r1.Y;
                    break;
             		}
             		line+= v2;
        		}
        	}else if(dat == 0x1C){
        		dat = print_data[data_index++];  
        		if(dat == 'O'){
        		   dat = print_data[data_index++];  
        		}else if(dat == 'P'){
        		   dat = print_data[data_index++];  
        		}

           
		}
      }

    
       Bitmap bmp2 = new Bitmap( 416, line/2);
       Graphics graph2 = Graphics.FromImage(bmp2);
       graph2.DrawImage( bmp, new Rectangle( 0, 0, 416, (int)(3200/2) ), 0, 0, 832, 3200, GraphicsUnit.Pixel);

       graph.Dispose();
       graph2.Dispose();
      return bmp2;
    }
 

    }
 
}
