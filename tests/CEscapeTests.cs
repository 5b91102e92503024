/*
 * Checks that each CEscape command returns the exact byte sequence for its printer command, by
 * comparing it with a string built from the byte codes. Form1Tests reuses Bytes to match the raw
 * print job it reads back.
 */
using Xunit;

// WinForms tests share one display and one message loop: they run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace LPrinterTest.Tests
{
    public class CEscapeTests
    {
        /// <summary>
        /// Each code becomes one char of the same value, such as 27 giving '\x1B'. This matches how
        /// Form1Tests reads the job file back, one char per byte.
        /// </summary>
        internal static string Bytes( params int[] codes )
        {
            char[] chars = new char[codes.Length];
            for( int i = 0; i < codes.Length; i++ )
                chars[i] = (char)codes[i];
            return new string( chars );
        }

        [Fact]
        public void EachCommandSendsTheBytesOfItsName()
        {
            CEscape esq = new CEscape();
            Assert.Equal( Bytes( 27, 64 ), esq.InitializePrinter() );
            Assert.Equal( Bytes( 27, 116, 18 ), esq.SelectCP852() );
            Assert.Equal( Bytes( 27, 82, 15 ), esq.SetEXYuFont() );
            Assert.Equal( Bytes( 29, 33, 0 ), esq.SetNormalFont() );
            Assert.Equal( Bytes( 27, 33, 16 ), esq.SetDoubleHeightFontA() );
            Assert.Equal( Bytes( 27, 69, 1 ), esq.BoldON() );
            Assert.Equal( Bytes( 27, 97, 1 ), esq.PrintCenterText() );
            // The two drawer commands differ only in their third byte, 0 or 1.
            Assert.Equal( Bytes( 27, 112, 0, 30, 30 ), esq.OpenCashDrawer2Pin() );
            Assert.Equal( Bytes( 27, 112, 1, 30, 30 ), esq.OpenCashDrawer5Pin() );
            Assert.Equal( Bytes( 27, 105, 0, 25 ), esq.CutPaper() );
            // The count argument is sent as the last byte, so 2 gives 27, 100, 2.
            Assert.Equal( Bytes( 27, 100, 2 ), esq.PrintAndFeedPaper( 2 ) );
            Assert.Equal( Bytes( 27, 100, 5 ), esq.FeedPaper( 5 ) );
            Assert.Equal( Bytes( 27, 116, 0 ), esq.SelectCP437() );
            Assert.Equal( Bytes( 27, 33, 57 ), esq.Set2H2WFontB() );
            Assert.Equal( Bytes( 29, 76, 0, 0 ), esq.SetLeftMarginTo0() );
        }
    }
}
