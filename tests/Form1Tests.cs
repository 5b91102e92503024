using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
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
            Press( "button1" );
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
    }
}
