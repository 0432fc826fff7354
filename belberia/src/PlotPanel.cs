using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using GraphLib;


namespace belberia
{
  /// <summary>
  /// Standard plot display panel
  /// </summary>
  public class PlotPanel : MonitorPanel
  {   
    // graph UI params
    private float minY, maxY;
    private float gridDistY, gridDistX;
    private float offsetSX;
    private float displayWW;


   
    // length of the sample buffer
    private int backDataLen;   
      
    // moving graph display layout
    private int movingDataLen;
      
    
    // plot mode (display layout mode)
    private string plotLmode;


         
    // number of values parsed from Valori stream
    private int valoriWidth;
    // number of pixels between samples (horizontal sampling distance)
    private int spacing;
    // number of plot lines
    private int displayLines;
    // inner rect width (UI)
    private int borderW;
    // right and bottom offset for right side and bottom axes
    private float rSX;
    private float rDX;


    // value readed from channel
    private int readVal;
    // time stamp for moving graphs
    private float timeStamp;
    // previously isolated X value for GridGL mode
    private float currentUpperX;

    // main data sample buffer
    private int[] arrValInt;
    // data value write-back buffer
    private int[] arrValIntLastParsed;
    // ... Float (FloatGL mode only)
    private float[] arrValFloat;
    private float[] arrValFloatLastParsed;

    // split char\string array (comparing, preparsed for optimization)
    private string[] arrSplitStr;

    // experimental .Net data format print string (readline with format)
    private string floatPrintFormat;

    private int s;

    // array of custom graph names
    private string[] grafNames;
    //  classical customizable MeasureMU
    private string[] arrMeasureUnit;

    // separate header display
    private Label headerLabel;



    // ticks elapsed since the last sample
    private int elapsedTick;
    // saved start time (if resumed)
    private int startTick;
    private int resumeTick;
    

    // index of current sample read from stream (grid modes only)
    private int sampleIndex;
      
    // fractional number support in grid axis
    private bool fractionalGridX;
      


    // display float numbers in readline
    private bool isFloat;
    private System.Globalization.CultureInfo ci;
    private Color[] coloriFissi;

    // size of a complete sample
    private int inputLen;

    // character separator
    private char[] separatorChars;

    // percent sign character
    private static char[] percentChar;
      


    private int refreshCount;

    static PlotPanel()
    {
      percentChar = new char[] { '%' };
    }



    public PlotPanel(bool bck, string[] arrLegende, int row, int col, int w, int h, int lw, float fsize, ContentAlignment calgn, ContentAlignment calgn2, ArrayList arrEnableL, ArrayList arrS, string plotSettingStr, string separator, string[] arrMu, string headerStr, int midH, int lineSpacing, int bw, string[] arrStrSettings, ArrayList listaColori)  : base( w, h, lw, arrLegende.Length, row, col )
    {

      // Only the first character of separator is kept, so separator must hold at least one
      // character.
      separatorChars = new char[] { separator[0] };
      ci = System.Globalization.CultureInfo.InvariantCulture;
      // PlotSettings must run before the next line because it sets isFloat and displayWW, and it
      // reads colw and cols, which the base constructor has already set.
      PlotSettings(plotSettingStr);
      floatPrintFormat = isFloat ? VelleMex.MyConvert.BuildFloatPredecimalString(maxY, minY, ci) : String.Empty;
      arrSplitStr = new String[] { "Valori", separator };
      coloriFissi = UserColorParse(arrStrSettings[0]);
      grafNames = arrLegende;
      arrMeasureUnit = arrMu;
      // Starts at -1 so the first increment in SetPlotValori lands on slot 0.
      sampleIndex = -1;
      offsetSX = 0.0f;
      currentDividerX = -0.5f;
      startTick = Environment.TickCount;






      this.container.BackColor = bck? Color.Black : Color.White;

      header = headerStr;
      headerY = midH/2;
      headerX = midH;
      
      
      this.plotH = h;

      // The fractional displayWW is truncated, e.g. 351.5 gives 351 buffer slots. The GridGl
      // branch of PlotSettings never assigns displayWW.
      backDataLen = (int)displayWW;

      this.borderW = bw;



      DisplayDataCreate();

      graphLabel = new Label[grafNames.Length];

      

      for(int i = 0; i < grafNames.Length; i++ )
      {
        graphLabel[i] = new Label();
        graphLabel[i].MinimumSize = new Size( MinimumSize.Width, 12 );
        graphLabel[i].Size = new Size( graphLabel[i].Width, 12 );
        graphLabel[i].Text = grafNames[i];
        graphLabel[i].Name = "legend_" + i;
        // arrEnableL needs at least as many entries as there are legends.
        graphLabel[i].Enabled = Convert.ToBoolean( arrEnableL[i] );
        graphLabel[i].Location = new Point( cols, 0 );
        graphLabel[i].TextAlign = calgn;
        graphLabel[i].Dock = DockStyle.Fill;
        // Legends beyond the end of listaColori get a transparent background.
        graphLabel[i].BackColor = ( listaColori.Count > i ) ? Color.FromArgb( Convert.ToInt32( listaColori[i] ) ) : Color.Transparent;


        // container layout 
        if( i == 0 )
        {
          graphLabel[i].Margin = new Padding( 4, lineSpacing, 0, lineSpacing );
        }
        else
        {
          graphLabel[i].Margin = new Padding( 4, lineSpacing, 2, lineSpacing );
        }

        graphLabel[i].AutoSize = true;
        graphLabel[i].Font = new Font( "Calibri", fsize, FontStyle.Regular );
        graphLabel[i].ForeColor = bck? Color.White : Color.Black;
      }


      // position, all graph labels directly on main panel
      this.container.Controls.AddRange( graphLabel );




      // Each scale entry rescales the pane at the same index in both pane arrays, so arrS must not
      // be longer than either array.
      for(int i = 0; i < arrS.Count; i++)
      {
        this.compatPan.graphPaneArray[ i ].plotLine.Rescale( Convert.ToInt32( VelleMex.MyConvert.NumericFromExpression( arrS[ i ].ToString() )) );
        this.display.graphPaneArray[ i ].plotLine.Rescale( Convert.ToInt32( VelleMex.MyConvert.NumericFromExpression( arrS[ i ].ToString() )) );
      }

      // only one label if in GridGL mode, since it overlaps everything else
      valoriWidth = ( plotLmode == PlotLModes.GridGl || plotLmode == PlotLModes.FloatGl) ? 1 : grafNames.Length;
            
      displayLines = cols + 1;

      
      // space between columns (rows are always single)
      spacing = ( ( colw - 1 ) / cols );
      

      headerLabel = new Label();
      // Header width is one and a half columns, e.g. colw 200 gives 300.
      this.headerLabel.Size = new Size((int)(colw*1.5f), midH);
      headerLabel.Dock = DockStyle.None;
      headerLabel.BackColor = Color.Transparent;
      headerLabel.Name = "headerLabelPlot";
      headerLabel.Margin = new Padding( 0, 0, 0, 0 );
      headerLabel.FlatStyle = FlatStyle.System;
      headerLabel.TextAlign = ContentAlignment.MiddleLeft;
      headerLabel.Font = new Font( "Calibri", fsize, FontStyle.Regular );
      
      if( bck ) headerLabel.ForeColor = Color.White;
      
      this.container.Controls.Add( headerLabel );

// distribute label children (anchored)

      graphLabel[0].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;


     
      int auxdX = 0; 
      // Label 0 is anchored instead of placed. auxdX only advances for entries that convert, so a
      // label whose entry does not convert shares the slot of the one before it. For example, with
      // displayWW 350, cols 4 and auxdX 2, the label sits at x = 175.
      for( int xc = 1; xc < arrEnableL.Count; xc++) 
      { 
        if( VelleMex.MyConvert.ForceConvertifAble( arrEnableL[ xc ] )) auxdX++;
          
        this.graphLabel[ xc ].Location = new Point( 
              (int)( auxdX * displayWW / cols ), 0 );
          
          
        if( Convert.ToBoolean( arrEnableL[ xc ] ))
          this.graphLabel[ xc ].ForeColor = ListboxColor.ColorarListItem( this.graphLabel[ xc ].ForeColor, graphLabel[ xc ] );
        else
          this.graphLabel[ xc ].ForeColor = ListboxColor.GrigioHtml;
      }






    }

        

 


    // setup layout default display    
    private void PlotSettings(string str)
    {
      // Flags are read left to right, and the first digit above zero picks the mode. An empty
      // string picks GridInDx. A non-digit flag throws FormatException, and a string too short for
      // the flag being read throws ArgumentOutOfRangeException. If all six flags are zero, no
      // field is set here.
      if(
        str == String.Empty ||
        Convert.ToInt32(str.Substring(0, 1), ci) > 0
        )
      {
        plotLmode = PlotLModes.GridInDx;
        // For example, colw 400 and cols 4 give 400 - 50 = 350.
        displayWW = colw-(float)((colw/2)/cols);
        rSX = cols;
        rDX = 0.0f;
        fractionalGridX = false;
        isFloat = false;
      }
      else

      if(
        str == String.Empty ||
        Convert.ToInt32(str.Substring(1, 1), ci) > 0
        )
      {
        plotLmode = PlotLModes.GridSx;
        displayWW = colw-(float)((colw/2)/cols);
        rSX = 0.0f;
        rDX = cols;
        fractionalGridX = false;
        isFloat = false;
      }

      else

      if(
        str == String.Empty ||
        Convert.ToInt32(str.Substring(2, 1), ci) > 0
        )
      {
        plotLmode = PlotLModes.GridGl;
        rSX = 0.0f;
        // A negative offset of colw / cols², e.g. 400 / 16 gives -25.
        rDX = -(float)((float)colw/(float)this.cols/(float)this.cols);
        isFloat = true;
        fractionalGridX = true;
      }

      else

      if(
        str == String.Empty ||
        Convert.ToInt32(str.Substring(3, 1), ci) > 0
        )
      {
        plotLmode = PlotLModes.FloatGl;
        // For example, colw 400 and cols 4 give 400 - (50 - 1) = 351.
        displayWW = colw-(float)(((float)colw/2.0f)/(float)cols-1.0f);
        rSX = 0;
        rDX = 0;
        fractionalGridX = false;
        isFloat = true;
      }
      else

      if(
        str == String.Empty ||
        Convert.ToInt32(str.Substring(4, 1), ci) > 0
        )
      {
        plotLmode = PlotLModes.MovingI;
        displayWW = (float)colw-(float)(((float)colw/2.0f)/(float)cols-1.0f);
        rSX = 0;
        rDX = 0;
        fractionalGridX = false;
        isFloat = false;
      }

      else

      if(Convert.ToInt32(str.Substring(5, 1), ci) > 0)
      {
        plotLmode = PlotLModes.MovingE;

        // For example, colw 480 gives a margin of 40 on each side.
        rSX = colw/12;
        rDX = colw/12;

        displayWW = colw;
        fractionalGridX = false;
        isFloat = false;

      }
    }






    public void SetSampleRate( int val )
      {
        // a PlotPanelGraphPane instance should hold its own .xArray, unless it's only read from.
        foreach( PlotPanelGraphPane grafico in compatPan.graphPaneArray )
        {
          // Only compatPan panes are rescaled here. The display panes keep their scale.
          grafico.plotLine.Rescale( val );
        }
      }




    public void PrepareDisplay( )
    {
      if( display.graphPaneArray.Length == -1 ) return;

      
      for( int i = 0; i < display.graphPaneArray.Length; i++ )
      {
        // This if has no braces, so it guards the whole GridGl/else block below.
        if( Convert.ToInt32( 
          valoriReader.displayChannels[ i ] ) >= 
            positionReader.displayChannels.Length )
        
          if( plotLmode == PlotLModes.GridGl )
          {
            if( i < 1 ) display.graphPaneArray[ i ].CurveVisib = false;
          }
          else
          {
            // Visibility comes from the label of the next channel, and this check keeps i + 1
            // inside displayChannels.
            if((i + 1) < valoriReader.displayChannels.Length )
            {
              display.graphPaneArray[ i ].CurveVisib = 
                graphLabel[ Convert.ToInt32( valoriReader.displayChannels[ i+1 ] ) ].Enabled;
            }
          }
      }
            
    }



      
      





    public void ParseValori( string str )
    {
      // Lines whose first six characters are not "Valori" are ignored, compared ordinally.
      if( String.Compare( str, 0, "Valori", 0, 6, StringComparison.Ordinal ) != 0 ) return;

      
      try
      {
        // split without using .Split: only '.' and ')' are costly separators


        // short is enough to store typical integer FilterSaturation limits
        short[] arrParsed = new Int16[ 6 ];
        
        
        
        


        
        // move forward within string (assuming fixed delimiters), scanning for digits and reversed digits after '-'        
        short isup = -2;
        
        
        for( int 
            i = 0, j = 0;
            i < str.Length; 
            i++
            )
        { 
          try
          {



            // Any character other than a digit, '.' or ')' ends the current field through the
            // break, which reaches the j++ below.
            switch (str[i])
            {
              case '-':
                break;


              case '.':
                if (isup == -1)
                  arrParsed[j] /= 10;
                else
                  j--;

                isup = -1;
                continue;


              case ')':
                if (isup == -1)
                  arrParsed[j] /= 10;

                // stop scanning
                i = str.Length;
                continue;


              default:

                if (str[i] >= '0' && str[i] <= '9')
                {
                  if (isup == -1)
                    isup = 0;

                  if (isup == -2)
                  {
                    if (arrParsed[j] == 0)
                    {
                      // the field's first digit
                      arrParsed[j] = (short)(str[i] - 0x30);
                      isup = 0;
                      continue;
                    }
                    else
                      break;
                  }
                }
                else
                  // shorthand: switch jump escape command
                  break;

                arrParsed[j] *= 10;
                arrParsed[j] += (short)(str[i] - 0x30);

                continue;
            }
          }
          catch( IndexOutOfRangeException )
          {
          }

          // j stops at 6, so a seventh field indexes past arrParsed. The inner catch swallows that
          // IndexOutOfRangeException, so extra fields are dropped. Only a field read moves j on, so
          // the "Valori" word and repeated separators take no field.
          if( j < arrParsed.Length && isup != -2 ) j++;
          isup = -2;

        }



        
        if( plotLmode == PlotLModes.FloatGl )
        {
          double[] valori = VelleMex.MyConvert.ConvertPostFloat(arrParsed);

          // remove low-frequency Rs spikes
          if(valori[ 0 ] + 38.0 > valori[ 1 ]
            && arrValFloatLastParsed[ 0 ] != 0
            && arrValFloatLastParsed[ 1 ] != 0
            && valori[ 0 ] != 0
            && valori[ 1 ] != 0
            )
          {

            valori[ 0 ] = arrValFloatLastParsed[ 0 ];
            valori[ 1 ] = arrValFloatLastParsed[ 1 ];
          }



          // arrValFloatLastParsed must have at least as many entries as ConvertPostFloat returns.
          for( int k = 0; k < valori.Length; k++ )
            arrValFloatLastParsed[ k ] = (float)valori[ k ];
        }
        else
          arrParsed.CopyTo( arrValIntLastParsed, 0 );

      }
      catch( FormatException )
      {
        // On a parse failure, the first four last-good values are copied into the sample buffer,
        // so both buffers need at least four entries.
        if( plotLmode == PlotLModes.FloatGl )
          Array.Copy( arrValFloatLastParsed, arrValFloat, 4 );
        else
          Array.Copy( arrValIntLastParsed, arrValInt, 4 );
      }
      catch( DivideByZeroException )
      {
        if( plotLmode == PlotLModes.FloatGl )
          Array.Copy( arrValFloatLastParsed, arrValFloat, 4 );
        else
          Array.Copy( arrValIntLastParsed, arrValInt, 4 );
      }
      catch( OverflowException )
      {
        if( plotLmode == PlotLModes.FloatGl )
          Array.Copy( arrValFloatLastParsed, arrValFloat, 4 );
        else
          Array.Copy( arrValIntLastParsed, arrValInt, 4 );
      }
    }

      




    // note the amount of ticks elapsed between sampleCount refresh and stored
    // last sampleCount
    public void SetPlotValori( string str, int tick, int sampleRate )
    {  
            

      
      if(
          plotLmode == PlotLModes.GridGl    ||
          plotLmode == PlotLModes.GridSx    ||
          plotLmode == PlotLModes.GridInDx
        )
      {   
        // Grid modes cycle sampleIndex through 0 .. backDataLen-1, e.g. with 350 slots, 349 is
        // followed by 0.
        if( ++sampleIndex >= backDataLen ) sampleIndex = 0;
      }
        
        


      elapsedTick = 0;
      // Milliseconds since the previous call. Environment.TickCount wraps, but the int subtraction
      // still gives the right difference for gaps under about 24.8 days.
      resumeTick = Environment.TickCount - startTick;

      // If the call came earlier than tick, the shortfall goes to elapsedTick. Otherwise the
      // overrun advances timeStamp.
      if( resumeTick < tick ) 
      {
        elapsedTick = (tick - resumeTick);
      }
      else
      {
        timeStamp += (float)((resumeTick - tick - ConfigForm.FcapCurrDelayAvg)/1000);
      }
        
      

      // The reference is reset before parsing and redrawing, so their cost counts toward the next
      // interval.
      startTick = Environment.TickCount;

     

      

      // Parsing must come before RefreshGraph, which reads the last-parsed buffers.
      ParseValori( str );

      this.RefreshGraph();
    }
      
      







      
      
      

    // repaint and refresh the complete panel
    private void RefreshGraph()
    {     

      switch( plotLmode )
      {
        default:

          #region Moving

          int i;



          // flush moving buffer one element on, left on right
          for( i = backDataLen; i > 0; i-- )
          {
            // Shifts every sample one slot of valoriWidth entries to the right, so arrValInt needs
            // at least (backDataLen + 1) * valoriWidth entries. For example, with valoriWidth 4,
            // slot k covers entries 4k to 4k+3.
            Array.Copy( arrValInt, (i-1) * valoriWidth, arrValInt, i * valoriWidth, valoriWidth );
          }
                

                

          // add latest new values on index 0
          Array.Copy( arrValIntLastParsed, 0, arrValInt, 0, valoriWidth );

                

          // move data array one tick on, scrolling to the left
          for( i = 0; i < backDataLen; i++ )
          {
            PlotPanelGraphPane p = compatPan.graphPaneArray[ i ];
              
            // The last pane gets factor 1 rather than backDataLen - 1.
            p.plotLine.SetMovingFactor(
                ( i == backDataLen-1 ) ? 1 : i,
                elapsedTick, timeStamp,
                arrValInt, valoriWidth);
          }

                


          break;
        

          #endregion


        case PlotLModes.GridSx:
        case PlotLModes.GridInDx:

          #region Grid


       // data array contains running index of currently read sample
        int wPlusOneIndex = sampleIndex + 1;

          int len;
        // sampleIndex stays below backDataLen, so the else branch runs only on the last slot of
        // each sweep.
        if( wPlusOneIndex < backDataLen )
        {
          len = valoriWidth * wPlusOneIndex;
          for( i = 0; i < len; i++ )
          {
            arrValInt[ i ] = 0;
          }
        }
        else
        {
          // isolate current row, divide from left across container span
          arrValInt[ sampleIndex * valoriWidth ] =
            arrValInt[ sampleIndex * valoriWidth ] + arrValIntLastParsed[ 0 ];


          len = valoriWidth * sampleIndex;

          for( int k = 1; k < len; k++ )
          {
            arrValInt[ k ] = arrValInt[ k ] + arrValIntLastParsed[ 1 ];
          }
        }


        len = valoriWidth * wPlusOneIndex;
        for( i = 0; i < len; i++ )
        {
          int x = sampleIndex ;
          int y = sampleIndex + ( 1 * valoriWidth );

          // The target offset reaches sampleIndex + valoriWidth + len - 1, and arrValInt must be
          // that long.
          arrValInt[ y + i ] = arrValInt[ x + i ];
        }


        for( i = 0; i < backDataLen; i++ )
        {
          PlotPanelGraphPane p = compatPan.graphPaneArray[ i ];

          p.plotLine.SetIndGridValori(
            arrValInt,
            valoriWidth,
            1, 
            wPlusOneIndex,
            backDataLen,
            i,
            i,
            i * valoriWidth,
            sampleIndex * valoriWidth
            );
        }

        break;
        #endregion


        case PlotLModes.GridGl:

          #region Grid Gliding

        
          // PlotDisplayEx has 4 or 8 plot lines, each with a .xArray 
          // ( and capabilities for Float & Int reading ), but only a
          // single handle on container size.


          if( fractionalGridX )
          {
            for( i = 0; i < backDataLen; i++ )
            {
              // specialized array mode for PlotDisplayEx graph panes
              display.graphPaneArray[ i ].plotLine.SetMovingGridValoriEx( 
                  i*width, 
                  rSX + 
                  colw-( ( (float)colw/(float)this.cols/(float)this.cols ) ),
                  currentUpperX - 
                  ConfigForm.axisScale-( ( (float)colw/(float)this.cols/(float)this.cols )),
                  arrValFloatLastParsed
                  );
            }
        
            // The X origin advances by one axis step per refresh.
            currentUpperX += ConfigForm.axisScale;
          }
          else 
          {
            for( i = 0; i < backDataLen; i++ ) 
            {
              display.graphPaneArray[ i ].plotLine.SetMovingGridValoriEx( 
                i*width, 
                                
                rSX + 
                colw-( ( (float)colw/(float)this.cols/(float)this.cols ) ) - 
                Math.Abs( rDX ),
                // DividerY 

                currentDividerX,

                                
                0.0f, // leftshift

                arrValFloatLastParsed,

                false // single
                );
            }
            
          }

        
          
          break;

          #endregion
      }

      // the plotters shown are redrawn with the new sample
      this.Page();

      GC.Collect();
    }
        








    // SignalPlotter can synchronize axes
    public void StartPlot()
    {
      

      // set origin values according to plot mode

      switch( plotLmode )
      {
        case PlotLModes.GridGl:

          break;


        case PlotLModes.FloatGl:

          for( int i = 0; i < valoriReader.displayChannels.Length; i++ )
          {
            
            // specify startForm parent element (SignalPlotter) to link to the graph panes             
            ( (PlotDataSrc)this.compatPan.graphPaneArray[ i ].CurveList[ 0 ] ).ResetDataSource();
            compatPan.graphPaneArray[ i ].CurveVisib = true;
            ( (PlotDataSrc)this.compatPan.graphPaneArray[ i ].CurveList[ 0 ] ).BeginRefresh();
          }

          break;


      }


    }


    public void ResetStandardDataSource()
    {
      foreach( PlotPanelGraphPane g in compatPan.graphPaneArray )
      {
        ( (PlotDataSrc)g.CurveList[ 0 ] ).ResetDataSource();
      }
    }




    // all graphpanes use the same plotline structure, flush upon axisScale change
    // create faux float from ( float axisScale * sampleIndex )
    private string RenderFloatXLabel( DataSource s, float fx )
    {
      string precise = fx.ToString( "F", ci );
      if( precise != String.Empty )
      {
        // "F" gives two decimals, and the result is cut to four characters. For example, 3.14159
        // gives "3.14", 12.5 gives "12.5" and 123.4 gives "123.".
        if( precise.Length >= 4 ) precise = precise.Substring( 0, 4 );
      }

      return precise;
    }



    
    public void StopPlot()
    {

      // Only FloatGl has refreshing data sources to stop.
      switch( plotLmode )
      {
        case PlotLModes.GridGl:
          
          break;
        case PlotLModes.FloatGl:

          for( int i = 0; i < valoriReader.displayChannels.Length; i++ )
          {
            
            // specify startForm parent element (SignalPlotter) to link to the graph panes             
            ( (PlotDataSrc)this.compatPan.graphPaneArray[ i ].CurveList[ 0 ] ).StopRefresh();
          }

          break;

      }
      
    }





    // the plotters (moving/grid and gliding, one pane of one curve a channel) and the sample
    // buffers, for backDataLen samples of the channels
    private void DisplayDataCreate()
    {
      int channels = Math.Max( grafNames.Length, 6 );
      arrValInt = new int[ ( backDataLen + 2 ) * channels ];
      arrValIntLastParsed = new int[ channels ];
      arrValFloat = new float[ ( backDataLen + 2 ) * channels ];
      arrValFloatLastParsed = new float[ channels ];
      valoriReader = new ValoriReader( grafNames.Length );
      positionReader = new ValoriReader( grafNames.Length );

      compatPan = new PlotterDisplayEx();
      compatPan.Dock = DockStyle.Fill;
      compatPan.SetPanes( new PlotPanelGraphPane( grafNames.Length, coloriFissi ), backDataLen + 1 );
      display = new PlotterDisplayEx();
      display.Dock = DockStyle.Fill;
      display.SetPanes( new PlotPanelGraphPane( grafNames.Length, coloriFissi ), backDataLen + 1 );
      display.Visible = false;
      this.Controls.Add( display );
      this.Controls.Add( compatPan );
      // docked last, so the plot fills what the legend strip leaves
      compatPan.BringToFront();
    }


    // should be called first to add values, X should always be same
    // plot float numbers instead
    private void SetLayoutModeGL( string str ) 
    {
      // Other strings change nothing.
      if( str == PlotLModes.GridGl )
      {
        plotLmode = str;
        // A single slot holds the gliding buffer.
        backDataLen = 1;
        container.ClientSize = display.ClientSize;
        // Set after ClientSize, so this width replaces the copied one.
        container.Width = 139;
        compatPan.Visible = false;
        

      }
      else if( str == PlotLModes.FloatGl )
      {
        plotLmode = str;
        backDataLen = cols;
        container.ClientSize = compatPan.ClientSize;
        display.Visible = false;
      }

    }
    
  }
}
