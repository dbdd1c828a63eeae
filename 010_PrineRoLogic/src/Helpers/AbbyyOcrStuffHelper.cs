using System;
using System.Collections.Generic;
using Calvanix.Common.DeepCloner;
using Calvanix.Models.Actions.Results;
using PrineRo.Entities;
using PrineRo.Logic.OCR;
using PrineRo.Logic.OCR.ABBYY;

namespace PrineRo.Logic.Helpers
{
    /// <summary>
    /// Collects the regions and lines from one document; the lists and counters build up across
    /// calls, so each conversion needs a new instance.
    /// </summary>
    class AbbyyOcrStuffHelper
    {
        #region Members

        private int regionNumber;
        private int lineNumber;
        private EngineLoader engineLoader;
        private int wordConfidence;

        /// <summary>
        /// Each access creates a fresh helper, so results and numbering never carry over from a
        /// previous document.
        /// </summary>
        internal static AbbyyOcrStuffHelper Instance => new AbbyyOcrStuffHelper();

        #endregion

        #region Fields

        private List<OcrRegion> regions = new List<OcrRegion>();
        private List<OcrLine> lines = new List<OcrLine>();

        #endregion
        #region Internal Methods

        /// <summary>
        /// Returns the regions, the lines and the concatenated page text; the line and region
        /// numbers run on across all pages, starting at 0.
        /// </summary>
        internal (List<OcrRegion>, List<OcrLine>, string) 
            AbbyyRawResultToPrineroOcr(FREngine.FRDocument document, EngineLoader loader, int confidence)
        {
            engineLoader = loader;
            wordConfidence = confidence;
            string resultString = string.Empty;
            for (int i = 0; i < document.Pages.Count; i++)
            {
                CalculateStatisticsForLayout(document.Pages[i].Layout);
                // Page texts are joined with no separator between them.
                resultString += document.Pages[i].Layout.TextAsString;
            }

            return (regions, lines, resultString);
        }

        #endregion

        #region Private Methods

        private void CalculateStatisticsForLayout(FREngine.ILayout layout)
        {
            FREngine.LayoutBlocks blocks = layout.Blocks;
            for (int i = 0; i < blocks.Count; i++)
            {
                CalculateStatisticsForBlock(blocks[i]);
            }
        }

        private void CalculateStatisticsForBlock(FREngine.IBlock block)
        {
            // Only text and table blocks yield words; every other block type is skipped.
            if (block.Type == FREngine.BlockTypeEnum.BT_Text)
            {
                CalculateStatisticsForTextBlock(block.GetAsTextBlock());
            }
            else if (block.Type == FREngine.BlockTypeEnum.BT_Table)
            {
                CalculateStatisticsForTableBlock(block.GetAsTableBlock());
            }
        }

        private void CalculateStatisticsForTextBlock(FREngine.ITextBlock textBlockProperties)
        {
            CalculateStatisticsForText(textBlockProperties.Text);
        }

        /// <summary>
        /// Each table cell holds a block, so cells are handled recursively and may contain nested
        /// tables.
        /// </summary>
        private void CalculateStatisticsForTableBlock(FREngine.ITableBlock tableBlockProperties)
        {
            for (int j = 0; j < tableBlockProperties.Cells.Count; j++)
            {
                CalculateStatisticsForBlock(tableBlockProperties.Cells[j].Block);
            }
        }

        /// <summary>
        /// Each paragraph line becomes one OcrLine and one OcrRegion with matching numbers; the
        /// region gets deep copies so that changes to one list do not reach the other.
        /// </summary>
        private void CalculateStatisticsForText(FREngine.IText text)
        {
            FREngine.Paragraphs paragraphs = text.Paragraphs;
            for (int j = 0; j < paragraphs.Count; j++)
            {
                List<OcrWord> statisticsForParagraph = CalculateStatisticsForParagraph(paragraphs[j]);
                for (int k = 0; k < paragraphs[j].Lines.Count; k++)
                {
                    FREngine.ParagraphLine paragraphLine = paragraphs[j].Lines[k];
                    List<OcrWord> ocrWords = new List<OcrWord>();
                    List<OcrWord> region = new List<OcrWord>();
                    foreach (OcrWord statsWord in statisticsForParagraph)
                    {
                        // A word belongs to a line only if its box lies fully inside the line's
                        // top and bottom, so a word that crosses a line edge is left out of both
                        // lists.
                        if (statsWord.Rectangle.Y >= paragraphLine.Top && 
                            statsWord.Rectangle.Y + statsWord.Rectangle.Height <= paragraphLine.Bottom)
                        {
                            ocrWords.Add(statsWord);
                            region.Add(statsWord.DeepClone());
                        }
                    }
                    // A line with no matching words is still added, as an empty line and region.
                    lines.Add(new OcrLine(ocrWords, lineNumber));
                    lineNumber++;
                    regions.Add(new OcrRegion(region, regionNumber));
                    regionNumber++;
                }
            }
        }

        private List<OcrWord> CalculateStatisticsForParagraph(FREngine.IParagraph paragraph)
        {
            return CalculateWordStatisticsForParagraph(paragraph);
        }

        private List<OcrWord> CalculateWordStatisticsForParagraph(FREngine.IParagraph paragraph)
        {
            List<OcrWord> ocrWords = new List<OcrWord>();
            for (int i = 0; i < paragraph.Words.Count; i++)
            {
                int firstSymbol = paragraph.Words[i].FirstSymbolPosition;
                // The symbol count is taken from the raw text length before the dash replacement
                // below, so it matches the engine's character positions.
                int symbolsCount = paragraph.Words[i].Text.Length;
                List<OcrSymbol> ocrSymbols = CalculateCharStatisticsForParagraph(paragraph, firstSymbol, symbolsCount);
                string wordText = paragraph.Words[i].Text;
                FREngine.Region region = paragraph.Words[i].Region;


                // The indexer returns the left edge of each rectangle in the region. The word box
                // is the union of all rectangles: for rects (10,5,30,20) and (25,3,40,18) as
                // left,top,right,bottom, the box is X=10, Y=3, Width=30, Height=17.
                int minLeft = region[0];
                int maxRight = region.get_Right(0);
                int minTop = region.get_Top(0);
                int maxBottom = region.get_Bottom(0);
                for (int j = 0; j < region.Count; j++)
                {
                    if (region[j] < minLeft)
                    {
                        minLeft = region[j];
                    }
                    if (region.get_Right(j) > maxRight)
                    {
                        maxRight = region.get_Right(j);
                    }
                    if (region.get_Top(j) < minTop)
                    {
                        minTop = region.get_Top(j);
                    }
                    if (region.get_Bottom(j) > maxBottom)
                    {
                        maxBottom = region.get_Bottom(j);
                    }
                }
                CustomRectangle rectangle = new CustomRectangle(minLeft, minTop, maxRight - minLeft, maxBottom - minTop);

                // The replacement happens after the box is computed, so it only changes the stored
                // text.
                wordText = OcrRegexDetector.ReplaceLongDashes(wordText);

                // Every word gets the confidence passed in by the caller, not a value from its own
                // characters.
                ocrWords.Add(new OcrWord(ocrSymbols, rectangle, wordText, wordConfidence));
            }
            return ocrWords;
        }

        private List<OcrSymbol> CalculateCharStatisticsForParagraph(FREngine.IParagraph paragraph, int indexFirstSymbolInWord, 
            int wordSymbolsCount)
        {
            List<OcrSymbol> ocrSymbols = new List<OcrSymbol>();
            int num = indexFirstSymbolInWord + wordSymbolsCount;
            for (int i = indexFirstSymbolInWord; i < num; i++)
            {
                OcrSymbol statisticsForChar = CalculateStatisticsForChar(paragraph, i);
                ocrSymbols.Add(statisticsForChar);
            }
            return ocrSymbols;
        }

        private OcrSymbol CalculateStatisticsForChar(FREngine.IParagraph paragraph, int charIndex)
        {
            FREngine.CharParams charParams = engineLoader.Engine.CreateCharParams();
            paragraph.GetCharParams(charIndex, charParams);
            string value = "";
            // The bounds check leaves the value empty when the index lies outside the paragraph
            // text, instead of letting Substring throw.
            if (charIndex + 1 <= paragraph.Text.Length && charIndex >= 0)
                value = paragraph.Text.Substring(charIndex, 1);

            CustomRectangle rectangle = new CustomRectangle();
            rectangle.X = charParams.Left;
            rectangle.Y = charParams.Top;
            rectangle.Width = charParams.Right - charParams.Left;
            rectangle.Height = charParams.Bottom - charParams.Top;

            // Confidence is two-valued: 50 when the engine flags the character as suspicious, 100
            // otherwise.
            int confidence = charParams.IsSuspicious ? 50 : 100;
            return new OcrSymbol(rectangle, value, confidence, true);
        }

    }
    #endregion
}
