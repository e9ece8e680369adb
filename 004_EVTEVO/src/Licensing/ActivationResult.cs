namespace EVTEVO.Licensing
{
    /// <summary>
    /// Outcome of an activation request, as ActivationResultModel carries it.
    /// </summary>
    public enum ActivationResult
    {
        Failed,
        Activated,
        InvalidKey,
        AlreadyActivated
    }
}
