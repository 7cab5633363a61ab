// The README's try of the field app (275): the test user's rights as the app keeps them on the device, in its own
// available-overrides file (DATA/files/availableOverrides.txt), written as 275's AvailableOverridesUtil.WriteOverrides
// writes it (the overrides, by Jalterel.Core.Project.AvailableEnum name, as JSON, through the app's Shared.Util.Encryption);
// InitializationService reads it at each start. Environment: DATA (data folder), RIGHTS (names of the rights given).
using System.IO;
using Jalterel.Core.Project;
using Newtonsoft.Json;

var rights = new Dictionary<AvailableEnum, bool?>();
foreach (var name in Environment.GetEnvironmentVariable("RIGHTS").Split(' '))
    rights[(AvailableEnum)Enum.Parse(typeof(AvailableEnum), name)] = true;
File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("DATA"), "files", "availableOverrides.txt"),
    Shared.Util.Encryption.Encrypt(JsonConvert.SerializeObject(rights)));
Console.WriteLine("rights given: " + string.Join(", ", rights.Keys));
