namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    /// A check that must pass before the wizard may proceed with installing.
    /// </summary>
    public interface ILaunchCondition
    {
        /// <summary>
        /// Check whether this condition is fulfilled.
        /// </summary>
        /// <param name="isInteractive">To perform additional checks the condition must know, whether the user wants
        /// to see interactive UI or not. The isInteractive parameter gives this information.</param>
        ExitReason CheckCondition(bool isInteractive);
    }
}
