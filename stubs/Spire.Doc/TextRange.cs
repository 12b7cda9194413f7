// Stand-in for Spire.Doc (not served here): a run of text with its character format.
using DocumentFormat.OpenXml;
using Spire.Doc.Formatting;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc.Fields
{
    public class TextRange : DocumentObject
    {
        internal TextRange(string text) : base(new W.Run(new W.RunProperties(), new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }))
        {
            CharacterFormat = new CharacterFormat(Element.GetFirstChild<W.RunProperties>());
        }

        public CharacterFormat CharacterFormat { get; }
    }
}
