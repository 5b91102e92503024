using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LPrinterTest.Tests
{
    /// <summary>
    /// Drives Form1 as a user does: the form is shown, its buttons are pressed, and a dialog that
    /// opens is accepted by a timer that ticks inside the dialog's own message loop.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form;
        private readonly string dir = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );

        public Form1Tests()
        {
            Directory.CreateDirectory( dir );
            // The spooler stand-in appends each job to <printer>.prn in this folder.
            Environment.SetEnvironmentVariable( "WINSPOOL_DIR", dir );
            // The test host's config is read, not the program's: point the setting at this
            // machine's printer as LPrinterTest.exe.config does.
            Properties.Settings.Default["PrinterName"] = "RACUN128";
            form = new Form1();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            Directory.Delete( dir, true );
        }

        private Control Find( string name )
        {
            return form.Controls[name];
        }

        private void Press( string name )
        {
            ((Button)Find( name )).PerformClick();
        }

        /// <summary>Presses "Print!" and returns the bytes of the job, one char a byte.</summary>
        private string PrintJob()
        {
            Press( "btnPrint" );
            return new string( File.ReadAllBytes( Path.Combine( dir, "RACUN128.prn" ) ).Select( b => (char)b ).ToArray() );
        }

        private static readonly string PageEnd = CEscapeTests.Bytes( 27, 112, 0, 30, 30, 27, 112, 1, 30, 30, 27, 100, 2, 27, 105, 0, 25 );

        /// <summary>
        /// Presses the button okText of the next dialog, after typing fileName into its focused
        /// box when one is given.
        /// </summary>
        private static void AcceptNextDialog( string okText, string fileName )
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate {
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                if( dialog is Form1 )
                    return;
                timer.Dispose();
                if( fileName != null )
                    dialog.ActiveControl.Text = fileName;
                foreach( Control control in dialog.Controls )
                    if( control is Button && control.Text == okText )
                        ((Button)control).PerformClick();
            };
            timer.Start();
        }

        /// <summary>Makes a 285x100 bitmap whose left half is black and right half white.</summary>
        private string MakeBitmap()
        {
            string path = Path.Combine( dir, "half.bmp" );
            using( Bitmap bitmap = new Bitmap( 285, 100 ) )
            using( Graphics g = Graphics.FromImage( bitmap ) ) {
                g.Clear( Color.White );
                g.FillRectangle( Brushes.Black, 0, 0, 142, 100 );
                bitmap.Save( path, ImageFormat.Bmp );
            }
            return path;
        }

        [Fact]
        public void StartShowsTheConfiguredPrinter()
        {
            Assert.Equal( "RACUN128", Find( "txtPrinter" ).Text );
        }

        [Fact]
        public void ChoosePrinterPutsTheAcceptedPrinterIntoTheBox()
        {
            Find( "txtPrinter" ).Text = "not chosen";
            AcceptNextDialog( "OK", null );
            Press( "btnPrinter" );
            Assert.Equal( "RACUN128", Find( "txtPrinter" ).Text );
        }

        [Fact]
        public void ChooseBitmapPutsTheAcceptedPathIntoTheBox()
        {
            string path = MakeBitmap();
            AcceptNextDialog( "Open", path );
            Press( "btnBmp" );
            Assert.Equal( path, Find( "txtBmp" ).Text );
        }
    
        [Fact]
        public void PrintSendsTheTestPageAsOneRawJob()
        {
            string job = PrintJob();
            Assert.StartsWith( CEscapeTests.Bytes( 27, 64, 27, 116, 18, 27, 82, 15, 29, 33, 0 ), job, StringComparison.Ordinal );
            Assert.Contains( "Select font A and print bolded double height\r\n", job, StringComparison.Ordinal );
            // čćžšđČĆŽŠĐ in code page 852
            Assert.Contains( CEscapeTests.Bytes( 0x9F, 0x86, 0xA7, 0xE7, 0xD0, 0xAC, 0x8F, 0xA6, 0xE6, 0xD1 ), job, StringComparison.Ordinal );
            Assert.EndsWith( PageEnd, job, StringComparison.Ordinal );
        }

        [Fact]
        public void PrintSendsTheBitmapAsBandsOf24Dots()
        {
            string path = MakeBitmap();
            Form1.BitmapData data = form.GetBitmapData( path );
            Assert.Equal( 570, data.Width );
            Assert.Equal( 200, data.Height );

            Find( "txtBmp" ).Text = path;
            string job = PrintJob();
            string spacing24 = CEscapeTests.Bytes( 27, 51, 24 );
            int start = job.IndexOf( spacing24, StringComparison.Ordinal ) + spacing24.Length;
            int end = job.IndexOf( CEscapeTests.Bytes( 27, 51, 30 ), start, StringComparison.Ordinal );
            string bands = job.Substring( start, end - start );
            const int bandLength = 5 + 570 * 3 + 1;
            Assert.Equal( 9 * bandLength, bands.Length );
            for( int b = 0; b < 9; b++ ) {
                string band = bands.Substring( b * bandLength, bandLength );
                Assert.StartsWith( CEscapeTests.Bytes( 27, 42, 33, 58, 2 ), band, StringComparison.Ordinal );
                Assert.Equal( '\n', band[bandLength - 1] );
                // The left column is dark down to row 199, the last band's first 8 rows; the right
                // column is white.
                Assert.Equal( b < 8 ? CEscapeTests.Bytes( 255, 255, 255 ) : CEscapeTests.Bytes( 255, 0, 0 ), band.Substring( 5, 3 ) );
                Assert.Equal( CEscapeTests.Bytes( 0, 0, 0 ), band.Substring( 5 + 569 * 3, 3 ) );
            }
            Assert.EndsWith( PageEnd, job, StringComparison.Ordinal );
        }

        [Fact]
        public void PrintSkipsABitmapPathThatNamesNoFile()
        {
            Find( "txtBmp" ).Text = Path.Combine( dir, "none.bmp" );
            string job = PrintJob();
            Assert.DoesNotContain( CEscapeTests.Bytes( 27, 42 ), job, StringComparison.Ordinal );
            Assert.EndsWith( PageEnd, job, StringComparison.Ordinal );
        }

        [Fact]
        public void PrintEndsTheJobWhenTheBitmapCannotBeLoaded()
        {
            string path = Path.Combine( dir, "text.bmp" );
            File.WriteAllText( path, "not an image" );
            Find( "txtBmp" ).Text = path;
            Assert.ThrowsAny<Exception>( () => Press( "btnPrint" ) );
            // The job was ended, so the printer opens again for the next page.
            Find( "txtBmp" ).Text = "";
            Assert.EndsWith( PageEnd, PrintJob(), StringComparison.Ordinal );
        }

        [Fact]
        public void PrintWithNoPrinterNameWritesNothing()
        {
            Find( "txtPrinter" ).Text = " ";
            Press( "btnPrint" );
            Assert.Empty( Directory.GetFiles( dir ) );
        }
    }
}
