namespace CSysTagProvider
{
    /// <summary>
    /// Classe para representar os indices de um array.
    /// </summary>
    class ArrayLimits
    {
        /// <summary>
        /// Lower and Upper hold the first and last index of an array dimension.
        /// </summary>
        public int Lower { get; set; }

        public int Upper { get; set; }
    }
}
