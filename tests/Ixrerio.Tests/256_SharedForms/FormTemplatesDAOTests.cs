/*
 * Checks that FormTemplatesDAO stores a template in a new cache folder and reads it back by
 * version. The database and preference factory are swapped in through the IoC container and
 * FactoryManager. Dispose removes the registration and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Data.Forms;
using Newtonsoft.Json.Linq;
using Shared.Forms.Database;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Managers;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormTemplatesDAOTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance keeps this cache apart from other runs.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FormTemplatesDAOTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>Preferences that record what is set on them and answer defaults.</summary>
        private class RecordingPreferences : RealProxy, IPreferenceFactory
        {
            /// <summary>
            /// Property setters are recorded under the property name, with the "set_" prefix cut
            /// off, mapped to the value passed.
            /// </summary>
            public readonly Dictionary<string, object> Set = new Dictionary<string, object>();
            public RecordingPreferences() : base(typeof(IPreferences)) { }
            public IPreferences Create() => (IPreferences)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName.StartsWith("set_"))
                    Set[call.MethodName.Substring(4)] = call.InArgs[0];
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // Every call answers the zero value for a value-type return, or null otherwise.
                object value = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        public void Dispose()
        {
            IoCContainer.Instance.RemoveRegisteredType<IFormTemplatesDatabase>();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void TemplateStoredInTheNewCacheIsReadBackByVersion()
        {
            var preferences = new RecordingPreferences();
            FactoryManager.PreferenceFactory = preferences;
            // The database is registered as a singleton over the temp folder, where the
            // parameterless DAO can reach it.
            IoCContainer.Instance.RegisterAsSingleton<IFormTemplatesDatabase, FormTemplatesDatabase>(FormTemplatesDatabase.Create(_folder));
            var dao = new FormTemplatesDAO();

            dao.AddTemplate(new PartiallyDeserializedFormTemplate
            {
                Id = "v1", FormTemplateId = "t1", CompatibilityNumber = 3,
                RemainingProperties = new Dictionary<string, JToken> { { "logicCultureCode", "en-US" }, { "cultures", new JArray("owner's") } }
            });

            // A new cache asks for the templates to be downloaded once.
            Assert.Equal(1, preferences.Set["RedownloadedFormTemplatesCount"]);
            Assert.True(dao.IsTemplateVersionCached("v1"));
            Assert.False(dao.IsTemplateVersionCached("v2"));
            // The stored "cultures" property comes back as the template's Cultures, and the
            // compatibility number is found by version.
            var template = dao.GetTemplateByVersion("v1");
            Assert.Equal("t1", template.FormTemplateId);
            Assert.Equal(new[] { "owner's" }, template.Cultures);
            Assert.Equal(3, dao.GetCompatibilityNumberOfTemplateVersion("v1"));
        }
    }
}
