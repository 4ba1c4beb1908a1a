/// <summary>Texts of the argument checks of the catalogue import.</summary>
internal static class CatalogueImportTexts
{
    internal const string EInvalidElement = "The element set cannot be null.";
}
