public static class DataModel
{
    /// <summary>
    /// Raised by saveables when their data changes.
    /// </summary>
    public static bool dataModelChanged;
}
