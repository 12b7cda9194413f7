// Stand-in: the iTextSharp 5 colour names that Form1.cs uses. The served port,
// iTextSharp.LGPLv2.Core, spells them White, Black, Red and Gray; these hand on to it.
namespace iTextSharp.text
{
    public static class BaseColorNames
    {
        extension(BaseColor)
        {
            public static BaseColor WHITE => BaseColor.White;
            public static BaseColor BLACK => BaseColor.Black;
            public static BaseColor RED => BaseColor.Red;
            public static BaseColor GRAY => BaseColor.Gray;
        }
    }
}
