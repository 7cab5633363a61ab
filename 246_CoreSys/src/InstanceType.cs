namespace Core.Sys {
    public enum InstanceType {
        // ReSharper disable InconsistentNaming
        Unknown = -1,
        Flooring = 0,
        WorkItem,
        Contents,
        Report,
        Full,
        MeasurementProvider,
        Interview,
        Mobile,
        // Named by Shared (281's SignInModel: the instance types it asks the server for), which no version of the enum held; added at the end, no number moved.
        Estimator,
        velroFen
        // ReSharper restore InconsistentNaming
    }
}
