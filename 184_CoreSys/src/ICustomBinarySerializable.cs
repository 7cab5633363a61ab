namespace Core.Sys
{
    using JetBrains.Annotations;
    using System.IO;

    /// <summary>
    /// An object that writes and reads itself in binary form.
    /// </summary>
    public interface ICustomBinarySerializable
    {
        /// <summary>
        /// Deserialize must read fields in the same order Serialize writes them.
        /// </summary>
        void Serialize([NotNull] BinaryWriter writer);

        void Deserialize([NotNull] BinaryReader reader);
    }
}
