namespace ElleLix {

/// <summary>
/// Category of aBatch tags (aBatch Extension).
/// </summary>
public enum HistorianDataCategory
{
	RevisionUpdateMultipleContinue = 6,

	RevisionUpdateSingleContinue = 5,

	RevisionUpdateMultiple = 4,

	RevisionUpdateSingle = 3,

	RevisionInsertLatest = 2,

	/// <summary>
	/// No member is zero; an unassigned category holds an unnamed value.
	/// </summary>
	NonStreamedOriginal = 1,
}
}
