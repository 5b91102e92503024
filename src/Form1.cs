/*
 * A test window that prints one raw page on the printer named in the text box. btnPrint_Click
 * opens a job through the shared LPrinter and sends CEscape sequences mixed with text. It can add
 * a bitmap, which GetBitmapData scales and PrintBitmap rasterizes, then sends both drawer
 * sequences, feeds, cuts and closes the job in a finally block. The two other buttons only fill
 * the text boxes that btnPrint_Click reads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Collections;

namespace LPrinterTest
{

    public partial class Form1 : Form
    {

        private LPrinter lp = null;
        private CEscape esq = null;

        public Form1()
        {

            InitializeComponent();

            lp = new LPrinter();
            esq = new CEscape();

            // Printer from the settings; the designer gives txtPrinter the same text, and
            // btnPrint_Click replaces this with the text box value before opening.
            lp.PrinterName = Properties.Settings.Default.PrinterName;

        }

        /// <summary>
        /// The ChoosePrinter result is ignored; on cancel the name is unchanged and the text box is
        /// refilled with it.
        /// </summary>
        private void btnPrinter_Click( object sender, EventArgs e )
        {
            lp.ChoosePrinter();
            txtPrinter.Text = lp.PrinterName;
        }

        private void btnPrint_Click( object sender, EventArgs e )
        {
            lp.PrinterName = txtPrinter.Text.Trim();
            // Open returns false when a job is already open, the printer cannot be opened or the
            // document cannot start; nothing is sent then and there is no job to close.
            if( !lp.Open( "Test Page" ) )
                return;

            try {
                // Code page 852 is selected before any text, matching the code page Print uses to
                // encode the accented line below.
                lp.Print( esq.InitializePrinter() + esq.SelectCP852() + esq.SetEXYuFont() + esq.SetNormalFont() );

                lp.Print( esq.SetDoubleHeightFontA() + esq.BoldON() + esq.PrintCenterText() + "Select font A and print bolded double height\r\n" );     // Font A
                lp.Print( esq.SetNormalFont() );
                lp.Print( "This text is sent to a line printer\r\n" );
                lp.Print( "===================================\r\n" );
                lp.Print( "čćžšđČĆŽŠĐčćžšđČĆŽŠĐčćžšđČĆŽŠĐčćžšđČĆŽŠĐ\r\n" );

                // A path to a missing file makes PrintBitmap return without sending anything.
                if( this.txtBmp.Text.Trim().Length > 0 )
                    PrintBitmap( this.txtBmp.Text.Trim() );

                lp.Print( esq.OpenCashDrawer2Pin() );
                lp.Print( esq.OpenCashDrawer5Pin() );

                lp.Print( esq.PrintAndFeedPaper( 2 ) );
                lp.Print( esq.CutPaper() );
            } finally {
                // Ends the page and document opened above, also when the bitmap cannot be loaded;
                // every Print call since Open went into that one spooler job.
                lp.Close();
            }

        }

        private void btnBmp_Click( object sender, EventArgs e )
        {

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open BMP File";
            openFileDialog.Filter = "BMP files|*.bmp";
            openFileDialog.InitialDirectory = @"C:\";
            if( openFileDialog.ShowDialog() == DialogResult.OK ) {
                txtBmp.Text = openFileDialog.FileName;
            }

        }


        /// <summary>
        /// Sends the image in stripes 24 dots high, straight through lp.PrintByte, one WritePrinter
        /// call per byte. Each stripe is 27, 42, 33, the width in two bytes, three bytes per dot
        /// column, then 10. For a width of 570 that is 5 + 1710 + 1 = 1716 calls per stripe. The
        /// caller ignores the returned string.
        /// </summary>
        private string PrintBitmap( string sFileBmp )
        {

            if( !File.Exists( sFileBmp ) )
                return null;

            var loadData = GetBitmapData( sFileBmp );
            BitArray dots = loadData.Dots;
            // BitConverter uses machine byte order; on little-endian hardware width[0] is the low
            // byte, so 570 gives 58 then 2 (58 + 2 × 256).
            byte[] width = BitConverter.GetBytes( loadData.Width );

            int offset = 0;
            MemoryStream streamdata = new MemoryStream();

            // Initialize the printer
            this.lp.PrintByte( 27 );
            this.lp.PrintByte( 64 );

            this.lp.PrintByte( 27 );
            this.lp.PrintByte( 51 );
            this.lp.PrintByte( 24 );

            while( offset < loadData.Height ) {
                this.lp.PrintByte( 27 );
                this.lp.PrintByte( 42 );
                this.lp.PrintByte( 33 );
                this.lp.PrintByte( width[0] );
                this.lp.PrintByte( width[1] );
                for( int index = 0; index < loadData.Width; index++ ) {
                    for( int column = 0; column < 3; column++ ) {

                        byte currentByte = 0;
                        for( int current = 0; current < 8; current++ ) {
                            // offset is a multiple of 24, so offset / 8 is the stripe's first
                            // 8-row band. For example, offset 24 and column 1 give firstRow (3 +
                            // 1) × 8 = 32, so this byte covers rows 32 to 39, with the top row in
                            // the high bit.
                            int firstRow = ((offset / 8) + column) * 8;
                            int nLine = (firstRow + current) * loadData.Width;
                            int dotIndex = nLine + index;
                            bool dotSet = false;
                            // Rows past the image height index beyond the end of dots, so the last
                            // stripe is padded with unset dots instead of throwing.
                            if( dotIndex < dots.Length ) {
                                dotSet = dots[dotIndex];
                            }
                            currentByte = (byte)(currentByte | ((dotSet ? 1 : 0) << (7 - current)));
                        }
                        this.lp.PrintByte( currentByte );
                    }
                }
                offset += 24;
                this.lp.PrintByte( 10 );
            }

            this.lp.PrintByte( 27 );
            this.lp.PrintByte( 51 );
            this.lp.PrintByte( 30 );

            return System.Text.Encoding.Default.GetString( streamdata.ToArray() );
        }

        /// <summary>
        /// Scales the image to about 570 dots wide by nearest-neighbour sampling: a 285 × 100
        /// bitmap gives scale 2.0, 570 × 200 dots, each read from pixel (x / 2, y / 2). A dot is
        /// set when luminance (0.3 R + 0.59 G + 0.11 B) is below 127, and alpha is ignored. Dots
        /// are stored row by row at y × Width + x, the layout PrintBitmap reads.
        /// </summary>
        public Form1.BitmapData GetBitmapData( string bmpFileName )
        {
            using( Bitmap bitmap = (Bitmap)Bitmap.FromFile( bmpFileName ) ) {
                int threshold = 127;
                int index = 0;
                double printWidth = 570;
                double scale = printWidth / bitmap.Width;
                int yheight = (int)(bitmap.Height * scale);
                int xwidth = (int)(bitmap.Width * scale);
                int dimensions = xwidth * yheight;
                BitArray dots = new BitArray( dimensions );

                for( var y = 0; y < yheight; y++ ) {
                    for( var x = 0; x < xwidth; x++ ) {

                        var _x = (int)(x / scale);
                        var _y = (int)(y / scale);
                        var color = bitmap.GetPixel( _x, _y );
                        var luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);

                        dots[index] = (luminance < threshold);
                        index++;
                    }
                }

                return new BitmapData() {
                    Dots = dots,
                    Height = yheight,
                    Width = xwidth
                };
            }
        }

        /// <summary>
        /// Holds the scaled image; Dots has Width × Height entries in row-major order, and true
        /// marks a dark dot.
        /// </summary>
        public class BitmapData
        {
            public BitArray Dots {
                get;
                set;
            }

            public int Height {
                get;
                set;
            }

            public int Width {
                get;
                set;
            }
        }

    }
}
