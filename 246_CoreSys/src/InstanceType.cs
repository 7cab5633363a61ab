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
        Mobile
        // ReSharper restore InconsistentNaming
    }
}
