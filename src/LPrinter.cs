/*
 * Sends raw bytes to a Windows printer through the winspool API. Calls must go Open, then any
 * number of Print, PrintLine or PrintByte calls, then Close. HandlePrinter is non-zero while a job
 * is open, the write methods do nothing without it, and every write in between lands in that one
 * spooler job with a single page. The printer name lives in a PrinterSettings object that
 * ChoosePrinter can replace.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;


namespace LPrinterTest
{

    internal class LPrinter
    {

        /// <summary>
        /// Structure for printer API
        /// </summary>
        [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
        public class DOCINFOA
        {
            /// <summary>
            /// Field order must stay name, output file, data type, because sequential layout passes
            /// them in that order as the level-1 document info that StartDocPrinterA reads.
            /// </summary>
            [MarshalAs( UnmanagedType.LPStr )]
            public string pDocName;
            [MarshalAs( UnmanagedType.LPStr )]
            public string pOutputFile;
            [MarshalAs( UnmanagedType.LPStr )]
            public string pDataType;
        }

        //
        // Import necessary functions from winspool.drv
        //
        [DllImport( "winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool OpenPrinter( [MarshalAs( UnmanagedType.LPStr )] string szPrinter, out IntPtr hPrinter, IntPtr pd );

        [DllImport( "winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool ClosePrinter( IntPtr hPrinter );

        [DllImport( "winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool StartDocPrinter( IntPtr hPrinter, Int32 level, [In, MarshalAs( UnmanagedType.LPStruct )] LPrinter.DOCINFOA di );

        [DllImport( "winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool EndDocPrinter( IntPtr hPrinter );

        [DllImport( "winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool StartPagePrinter( IntPtr hPrinter );

        [DllImport( "winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool EndPagePrinter( IntPtr hPrinter );

        /// <summary>
        /// Writes dwCount bytes from unmanaged memory at pBytes; dwWritten reports how many were
        /// accepted.
        /// </summary>
        [DllImport( "winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall )]
        public static extern bool WritePrinter( IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten );


        // Member variables
        private IntPtr HandlePrinter;
        private PrinterSettings ps;


        public LPrinter()
        {
            this.HandlePrinter = System.IntPtr.Zero;
            this.ps = new PrinterSettings();
        }

        public string PrinterName {
            get { return this.ps.PrinterName; }
            set { this.ps.PrinterName = value; }
        }


        /// <summary>
        /// Opens the dialog on the current settings and keeps the dialog's settings only on OK,
        /// returning whether they were taken.
        /// </summary>
        public bool ChoosePrinter()
        {
            PrintDialog pd = new PrintDialog();
            pd.PrinterSettings = this.ps;
            if( pd.ShowDialog() == DialogResult.OK ) {
                this.ps = pd.PrinterSettings;
                return true;
            } else
                return false;
        }

        public bool Open( string DocName )
        {

            // A second Open while a job is open is refused, so the open handle is not overwritten.
            if( this.HandlePrinter != System.IntPtr.Zero )
                return false;

            bool ret = OpenPrinter( this.ps.PrinterName, out this.HandlePrinter, System.IntPtr.Zero );
            if( !ret )
                return false;

            DOCINFOA di = new DOCINFOA();
            di.pDocName = DocName;		// Name showed in the spool queue
            di.pOutputFile = null;
            di.pDataType = "RAW";		// Send the data to the printer unchanged

            // Level 1 matches the three-field DOCINFOA. The StartPagePrinter result is not
            // checked, so Open reports success once the document has started.
            if( StartDocPrinter( this.HandlePrinter, 1, di ) ) {
                StartPagePrinter( this.HandlePrinter );
                return true;
            } else {
                // On a failed document start the handle is closed and cleared, so a later Open can
                // try again.
                ClosePrinter( this.HandlePrinter );
                this.HandlePrinter = System.IntPtr.Zero;
                return false;
            }
        }

        public bool Close()
        {
            if( this.HandlePrinter == System.IntPtr.Zero )
                return false;

            // A failed end still closes the handle, so the next Open is not refused.
            bool ended = EndPagePrinter( this.HandlePrinter );

            // EndDocPrinter comes first in the expression so that it runs even when EndPagePrinter
            // failed; with ended first, && would skip it.
            ended = EndDocPrinter( this.HandlePrinter ) && ended;

            // If ClosePrinter fails the handle stays set, so Open keeps refusing and Close can be
            // called again.
            if( !ClosePrinter( this.HandlePrinter ) )
                return false;
            this.HandlePrinter = System.IntPtr.Zero;
            return ended;
        }

        public bool Print( string outputstring )
        {

            if( this.HandlePrinter == System.IntPtr.Zero )
                return false;

            // Code page 852 is a single-byte code page, so each character becomes exactly one byte
            // and len equals the string length.
            Encoding codePage = Encoding.GetEncoding( 852 );

            byte[] data = codePage.GetBytes( outputstring );	// Starting byte of text 
            int len = data.Length;		// Number of total bytes in text

            // Assign unmanaged memory
            IntPtr pUnm = Marshal.AllocCoTaskMem( len );

            // Copy memory from managed to unmanaged
            Marshal.Copy( data, 0, pUnm, len );

            // Send to spool
            int dwWritten = 0;
            // Success depends only on the API result, not on comparing dwWritten with len; the
            // unmanaged buffer is freed whether or not the write succeeded.
            bool ok = WritePrinter( this.HandlePrinter, pUnm, len, out dwWritten );

            // Free unmanaged memory
            Marshal.FreeCoTaskMem( pUnm );

            if( !ok )
                return false;

            return true;
        }

        public bool PrintLine( string outputstring )
        {
            outputstring += "\r\n";
            return Print( outputstring );
        }

        /// <summary>
        /// Only the low 8 bits are kept, e.g. PrintByte(300) sends 44. The byte is decoded with
        /// code page 852 and Print encodes it back with the same code page, so each call is a
        /// separate one-byte write.
        /// </summary>
        public void PrintByte( int b )
        {
            byte[] bytes = new byte[1];
            bytes[0] = (byte)b;
            Encoding codePage = Encoding.GetEncoding( 852 );
            Print( codePage.GetString( bytes ) );
        }
    }
}
