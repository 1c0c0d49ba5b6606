/*
 * Declares two enums with implicit values from zero: thirteen comparison options, the last being
 * CaseSensitive rather than a measure, and four tolerance levels.
 */
namespace FuzzyString
{
    public enum FuzzyStringComparisonOptions
    {
        UseHammingDistance,
        UseJaccardDistance,
        UseJaroDistance,
        UseJaroWinklerDistance,
        UseLevenshteinDistance,
        UseLongestCommonSubsequence,
        UseLongestCommonSubstring,
        UseNormalizedLevenshteinDistance,
        UseOverlapCoefficient,
        UseRatcliffObershelpSimilarity,
        UseSorensenDiceDistance,
        UseTanimotoCoefficient,
        CaseSensitive
    }

    public enum FuzzyStringComparisonTolerance
    {
        Strong,
        Normal,
        Weak,
        Manual
    }
}
