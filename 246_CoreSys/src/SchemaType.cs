namespace Core.Sys {
    public enum SchemaType {
        // ReSharper disable InconsistentNaming
        Unknown,
        Element,
        Attribute
        // ReSharper restore InconsistentNaming
    }
}
