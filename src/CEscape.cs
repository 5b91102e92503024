/*
 * Builds the control sequences the form sends to a line printer. Each method returns a new string
 * of character codes, mostly 27 or 29 followed by a command code and any parameter. No state is
 * kept, so one instance can be reused and its strings concatenated in the order the printer should
 * receive them. The form passes every string to LPrinter.Print, which encodes it with code page
 * 852; codes 0 to 127 come out as the same byte values.
 */
using System;
using System.Text;


namespace LPrinterTest
{
    /// <summary>
    /// Description of CEscape.
    /// </summary>
    public class CEscape
    {

        public CEscape()
        {
        }

        /// <summary>
        /// The two drawer methods differ only in the third code, 0 here and 1 in
        /// OpenCashDrawer5Pin; both end with the same pair, 30 and 30.
        /// </summary>
        public string OpenCashDrawer2Pin()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)112 );
            sBuilder.Append( (Char)0 );
            sBuilder.Append( (Char)30 );
            sBuilder.Append( (Char)30 );
            return sBuilder.ToString();
        }

        public string OpenCashDrawer5Pin()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)112 );
            sBuilder.Append( (Char)1 );
            sBuilder.Append( (Char)30 );
            sBuilder.Append( (Char)30 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// Two codes, 27 then 64; PrintBitmap sends this same pair byte by byte through PrintByte
        /// before its raster data.
        /// </summary>
        public string InitializePrinter()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)64 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// PrintLeftText, PrintCenterText and PrintRightText share the prefix 27, 97 and differ
        /// only in the last code: 0, 1 and 2 respectively.
        /// </summary>
        public string PrintCenterText()
        {
            StringBuilder sBuilder = new StringBuilder();

            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)97 );
            sBuilder.Append( (Char)1 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// BoldON and BoldOFF share 27, 69 and end in 1 and 0 respectively.
        /// </summary>
        public string BoldON()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)69 );
            sBuilder.Append( (Char)1 );
            return sBuilder.ToString();
        }
        public string BoldOFF()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)69 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        public string PrintLeftText()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)97 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }
        public string PrintRightText()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)97 );
            sBuilder.Append( (Char)2 );
            return sBuilder.ToString();
        }


        /// <summary>
        /// SelectCP437 and SelectCP852 share 27, 116 and differ in the table number, 0 versus 18.
        /// Print encodes text with code page 852 whichever table is selected, and btnPrint_Click
        /// sends SelectCP852 before its accented text.
        /// </summary>
        public string SelectCP437()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)116 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// Only the two codes 27, 83, with no parameter.
        /// </summary>
        public string SelectTextMode()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)83 );
            return sBuilder.ToString();
        }

        public string SelectCP852()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)116 );
            sBuilder.Append( (Char)18 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// Four codes, 27 and 105 followed by the fixed parameters 0 and 25; btnPrint_Click sends
        /// it last, after the paper feed.
        /// </summary>
        public string CutPaper()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)105 );
            sBuilder.Append( (Char)0 );
            sBuilder.Append( (Char)25 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// The line count goes in as a single character. Values 0 to 127 are sent as that byte,
        /// e.g. FeedPaper(3) yields 27, 100, 3. Larger values are re-encoded by Print's code page
        /// 852 and may not arrive as the same byte, and values outside 0 to 65535 wrap when cast to
        /// char.
        /// </summary>
        public string FeedPaper( int pNumLines )
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)100 );
            sBuilder.Append( (Char)pNumLines );
            return sBuilder.ToString();
        }
        /// <summary>
        /// Builds exactly the same codes as FeedPaper; PrintAndFeedPaper(2) in btnPrint_Click gives
        /// 27, 100, 2.
        /// </summary>
        public string PrintAndFeedPaper( int pNumLines )
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)100 );
            sBuilder.Append( (Char)pNumLines );
            return sBuilder.ToString();
        }

        /// <summary>
        /// SelectFontA and SelectFontB share 27, 77 and end in 0 and 1.
        /// </summary>
        public string SelectFontB()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)77 );
            sBuilder.Append( (Char)1 );
            return sBuilder.ToString();
        }

        public string SelectFontA()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)77 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// The size methods send 27, 33 and one value built from bits: 16 here. The Font B variants
        /// add 1 (17 and 57), SetDoubleWidthFontA uses 32, and the Set2H2W methods use 56, which is
        /// 16 plus 32 plus 8.
        /// </summary>
        public string SetDoubleHeightFontA()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)16 );
            return sBuilder.ToString();
        }
        public string SetDoubleHeightFontB()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)17 );
            return sBuilder.ToString();
        }

        public string SetDoubleWidthFontA()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)32 );
            return sBuilder.ToString();
        }

        public string Set2H2WFontA()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)56 );
            return sBuilder.ToString();
        }
        public string Set2H2WFontB()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)57 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// Starts with 29, not 27, so 29, 33, 0 is a separate command from the 27, 33 size methods
        /// above; btnPrint_Click sends it right after the double-height heading line.
        /// </summary>
        public string SetNormalFont()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)29 );
            sBuilder.Append( (Char)33 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// Same four codes as SetLeftMarginInTextMode: 29, 76 and two zero parameter bytes.
        /// </summary>
        public string SetLeftMarginTo0()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)29 );
            sBuilder.Append( (Char)76 );
            sBuilder.Append( (Char)0 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// btnPrint_Click sends it right after SelectCP852.
        /// </summary>
        public string SetEXYuFont()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)82 );
            sBuilder.Append( (Char)15 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// TurnOnReversePrinting and TurnOffReversePrinting share 29, 66 and end in 1 and 0.
        /// </summary>
        public string TurnOnReversePrinting()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)29 );
            sBuilder.Append( (Char)66 );
            sBuilder.Append( (Char)1 );
            return sBuilder.ToString();
        }
        public string TurnOffReversePrinting()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)29 );
            sBuilder.Append( (Char)66 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// The three underline methods share 27, 45 and differ only in the last code: 0, 1 or 2.
        /// </summary>
        public string UnderlineOFF()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)45 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        public string Underline1Dot()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)45 );
            sBuilder.Append( (Char)1 );
            return sBuilder.ToString();
        }
        public string Underline2Dot()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)27 );
            sBuilder.Append( (Char)45 );
            sBuilder.Append( (Char)2 );
            return sBuilder.ToString();
        }

        public string SetLeftMarginInTextMode()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)29 );
            sBuilder.Append( (Char)76 );
            sBuilder.Append( (Char)0 );
            sBuilder.Append( (Char)0 );
            return sBuilder.ToString();
        }

        /// <summary>
        /// CR, FF and LF each return one control character, 13, 12 and 10; the form writes "\r\n"
        /// inside its text strings instead of calling these.
        /// </summary>
        public string CR()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)13 );
            return sBuilder.ToString();
        }
        public string FF()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)12 );
            return sBuilder.ToString();
        }
        public string LF()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)10 );
            return sBuilder.ToString();
        }
        /// <summary>
        /// Line feed comes before carriage return here, 10 then 13, which is the reverse of the
        /// "\r\n" that PrintLine appends.
        /// </summary>
        public string LFCR()
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append( (Char)10 );
            sBuilder.Append( (Char)13 );
            return sBuilder.ToString();
        }


    }
}
