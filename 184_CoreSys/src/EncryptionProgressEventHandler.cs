/*
 * Handler signature for the encryption and decryption progress events, raised with the sender.
 */
namespace Core.Sys
{
    public delegate void EncryptionProgressEventHandler(object sender, EncryptionProgressEventArgs e);
}
