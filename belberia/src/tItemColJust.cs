namespace belberia {

	/// <summary>
	/// enumLen holds the member count (4) and is not a justification; it must stay last and equal
	/// the number of members before it.
	/// </summary>
	public enum tItemColJust : int {
        Unknown = 0,
        Sx = 1,
        Dx = 2,
        Center = 3,

        /// <summary>
        /// strutturare di appoggio
        /// </summary>
        enumLen = 4
    }

}
