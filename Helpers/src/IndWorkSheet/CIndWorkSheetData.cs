namespace IndWorkSheet
{
    /// <summary>
    /// Native worksheet data of IndStudio.dll, held only by pointer.
    /// </summary>
    public struct CIndWorkSheetData
    {
    }
}
