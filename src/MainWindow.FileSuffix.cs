/*
 * Maps a name's ending between the selected label set and the common set of endings, using string
 * keys looked up through StringResources. The first pass rewrites SDS when it ends with a
 * label-set ending. The second pass finds which common ending the lowered name carries and returns
 * the label-set ending at that same position.
 */
using System;
using System.Windows.Forms;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Position i here lines up with position i in every LabelSetSuffixKeys row, so all of
        /// these arrays must keep the same length and order.
        /// </summary>
        private static readonly int[] CommonSuffixKeys = { 27376, 23137, 27403, 27416, 27429, 27450, 27467, 27495, 27523 };
        private const int AlternateCommonSuffixKey = 27534;
        private const int AlternateSuffixPosition = 4;

        /// <summary>
        /// One row per label set, chosen by LabelSetIndex.
        /// </summary>
        private static readonly int[][] LabelSetSuffixKeys =
        {
            new[] { 26479, 26514, 26535, 26558, 26577, 27033, 27020, 27484, 27506 },
            new[] { 26608, 26645, 26682, 26709, 27543, 27085, 27064, 27576, 27589 },
            new[] { 27600, 26765, 26788, 26811, 27637, 27119, 27102, 27674, 27691 },
            new[] { 26828, 26869, 26906, 26941, 27706, 27157, 27136, 27743, 27756 },
            new[] { 26958, 26981, 26994, 27007, 27767, 27176, 27102, 27782, 27801 },
            new[] { 27195, 27232, 27247, 27260, 27826, 27176, 27102, 27859, 27876 },
            new[] { 27271, 27286, 27317, 27348, 27891, 27359, 27136, 27918, 27935 }
        };

        private string ResolveFileSuffix(ref string SDS)
        {
            string SMK = String.Empty;

            // An out-of-range index returns an empty string and leaves SDS unchanged.
            if (LabelSetIndex < 0 || LabelSetIndex >= LabelSetSuffixKeys.Length)
                return SMK;

            int[] setKeys = LabelSetSuffixKeys[LabelSetIndex];

            for (int i = 0; i < setKeys.Length; i++)
            {
                // This match is case-sensitive, and the first matching position wins.
                if (SDS.EndsWith(StringResources.GetString(setKeys[i])))
                {
                    SDS = StringResources.GetString(CommonSuffixKeys[i]);
                    break;
                }
            }

            // Only a lowered copy is compared, so SDS keeps its case.
            string lowered = SDS.ToLower();
            for (int i = 0; i < CommonSuffixKeys.Length; i++)
            {
                bool matches = lowered.EndsWith(StringResources.GetString(CommonSuffixKeys[i]));
                // Only position 4 also accepts a second common ending.
                if (!matches && i == AlternateSuffixPosition)
                    matches = lowered.EndsWith(StringResources.GetString(AlternateCommonSuffixKey));

                if (matches)
                {
                    // For example, a match at position 2 returns the label-set string at position
                    // 2.
                    SMK = StringResources.GetString(setKeys[i]);
                    break;
                }
            }

            return SMK;
        }
    }
}
