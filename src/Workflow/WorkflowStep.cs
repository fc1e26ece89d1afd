namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    // The workflow step defines a minimum of steps, that can be used for the order and ID
    // numbers of steps
    //
    // Try to add new steps only in the gaps between the values
    public enum WorkflowStep
    {
        /// <summary>
        /// Numeric values set both order and ID; gaps leave room for later steps.
        /// </summary>
        Unknown = 0,
        StartStep = 1,
        OfflineActivationStep = 2,
        ServiceConfigStep = 3,
        /// <summary>
        /// Value 4 is left free, keeping the gap for an inserted step.
        /// </summary>
        ArchitectSecondChanceStep = 5,
        CheckMsiStep = 10,
        ProgressStep = 50,
        ErrorStep = 75,
        /// <summary>
        /// Highest value, so the final step always sorts last.
        /// </summary>
        FinalStep = 100
    }
}
