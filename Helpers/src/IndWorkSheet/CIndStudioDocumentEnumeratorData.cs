namespace IndWorkSheet
{
    /// <summary>
    /// Native document enumerator of IndStudio.dll, held only by pointer.
    /// </summary>
    public struct CIndStudioDocumentEnumeratorData
    {
    }
}
