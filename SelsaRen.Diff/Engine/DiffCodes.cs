namespace SelsaRen.Diff.Engine
{
    #region DiffCodes

    /// <summary>
    /// Numbering starts at 1, so zero means that no code has been assigned.
    /// </summary>
    public enum DiffCodes
    {
        InMasterOnly = 1,
        InTargetOnly,
        Equal,
        NotEqual,
        /// <summary>
        /// Objects are only good for synchronization, but are not compared with the same objects on destintion side.
        /// </summary>
        NotCompared
    }

    #endregion
}
