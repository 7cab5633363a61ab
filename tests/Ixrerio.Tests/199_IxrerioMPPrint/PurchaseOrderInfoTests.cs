/*
 * Checks how the purchase order's admin info model formats the contractor block of an estimate.
 * The estimate is built over a fake program state. StateFake is a remoting proxy that answers
 * every call from its return type alone, so the estimate can be made without real tables. The test
 * fills the contractor's name, one primary address and one primary phone with an extension. It
 * then splits the model's text on newlines to check each line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Ixrerio.Data.Contact;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class PurchaseOrderInfoTests
    {
        /// <summary>
        /// The program's state (IXm8State) as the purchase order meets it: no feature is available, texts and lists are
        /// empty, and the translator has no tables loaded.
        /// </summary>
        sealed class StateFake : RealProxy
        {
            /// <summary>
            /// The type is the interface this proxy stands in for.
            /// </summary>
            StateFake(Type type) : base(type) { }

            public static T Make<T>() => (T)new StateFake(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result;
                // The first matching rule wins. A copy is this same proxy, a Translator wraps a
                // core translator over no global data, and a bool is false. A string is empty, an
                // IEnumerable<T> is an empty T array, and any other interface is a fresh
                // StateFake, so chained lookups never meet null. Other value types take their
                // default, and everything else is null.
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(Translator))
                    result = new Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));
                else if (ret == typeof(bool))
                    result = false;
                else if (ret == typeof(string))
                    result = string.Empty;
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new StateFake(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                // An out parameter of value type still null is given its default, so an out int
                // comes back as 0.
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        // The purchase order's header shows the contractor's primary address and primary phone, the number alone
        // (no extension), one item a line.
        [Fact]
        public void PurchaseOrderHeaderShowsContractorAddressAndPhoneWithoutExtension()
        {
            var estData = new EstData(StateFake.Make<IXm8State>());
            var contractor = estData.EstimateDoc.Contacts.Contractor;
            contractor.Name = "Acme Roofing";
            contractor.Addresses.Add(new AddressDoc { Street = "1 Main St", City = "Provo", State = "UT", Postal = "84601", Primary = true });
            // The extension 89 must not appear in the header.
            var phone = new PhoneDoc { Extension = "89", Primary = true };
            ((Jalterel.Core.Project.Contact.IPhoneDoc)phone).Phone = "5551234567";
            contractor.ContactMethods.AddPhone(phone);

            var model = new SFPurchaseOrderAdminInfoModel(estData);

            // StringSplitOptions.None keeps empty entries, so a count of three also shows there is
            // no blank line.
            var lines = model.ContractorInformation.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Acme Roofing", model.ContractorName);
            Assert.Equal(3, lines.Length);
            Assert.Equal("1 Main St", lines[0]);
            Assert.Contains("84601", lines[1]);
            // The number 5551234567 must end as 123-4567 with nothing after it, which shows the
            // extension is left out.
            Assert.EndsWith("123-4567", lines[2]);
        }
    }
}
