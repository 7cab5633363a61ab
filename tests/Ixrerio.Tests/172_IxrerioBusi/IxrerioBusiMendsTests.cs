/*
 * Checks small fixes in the business layer: undo of an added range, token expansion of a loss
 * description, the user's deductible surviving the general loss defaults, and thumbnails following
 * a replaced image. Estimate builds a new estimate over a StateFake proxy for the program state,
 * and Png makes blank PNG images of a chosen size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>Mends in Ixrerio.Busi: undo, token expansion, the general loss statement, photo thumbnails.</summary>
    public class IxrerioBusiMendsTests
    {
        /// <summary>The program's state with nothing installed: interfaces answer with defaults.</summary>
        sealed class StateFake : RealProxy
        {
            /// <summary>
            /// Private; proxies come from Make, or from Invoke when a call returns an interface.
            /// </summary>
            StateFake(Type type) : base(type) { }

            public static T Make<T>() => (T)new StateFake(typeof(T)).GetTransparentProxy();

            /// <summary>
            /// IsAvailable answers false, so every feature reads as absent. A bool method answers
            /// true unless it has an out parameter, in which case it answers false. Strings come
            /// back empty, value types as their defaults, and concrete classes with a parameterless
            /// constructor as a new instance; anything else gets null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result = null;
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (method.Name == "IsAvailable")
                    result = false;
                else if (ret == typeof(bool))
                    result = !Array.Exists(method.GetParameters(), p => p.IsOut);
                else if (ret == typeof(string))
                    result = "";
                else if (ret.IsInterface)
                    result = new StateFake(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else if (ret.IsClass && !ret.IsAbstract && ret.GetConstructor(Type.EmptyTypes) != null)
                    result = Activator.CreateInstance(ret);
                // The arguments go back as they came in, so out parameters keep whatever the call
                // carried.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        static EstData Estimate()
        {
            // Set before the estimate is created, so sketch module lookups get a StateFake as
            // well.
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => StateFake.Make<Sketch.Interface.IDocModule>();
            return EstData.CreateNewEst("XX", "M99", null, StateFake.Make<IXm8State>());
        }

        [Fact]
        public void UndoingAnAddedRangeKeepsTheItemsThatWereThereBefore()
        {
            var list = new List<string> { "door" };
            // The undo manager wraps the existing list, so Undo acts on that same list.
            var undo = new ListUndoManager<string>(list);
            undo.AddRange(new[] { "window", "floor" });
            // Undo must take away only the two added items and keep "door", which was there
            // before.
            undo.Undo();
            Assert.Equal(new[] { "door" }, list);
        }

        [Fact]
        public void ALossDescriptionHoldingItsOwnTokenIsExpandedOnce()
        {
            EstData est = Estimate();
            // The description contains the token it is the value of; the expected value is that
            // text returned once, token included.
            est.ClaimInfo.LossInfo.DescLossInfo = "Hail on roof [DESC_LOSS_DAMAGE]";
            Assert.Equal("Hail on roof [DESC_LOSS_DAMAGE]", new TokenSerializer(est, null).GetTokenValue("DESC_LOSS_DAMAGE"));
        }

        [Fact]
        public void TheUsersDeductibleOnTheStatementIsKeptWhenTheReportRunsAgain()
        {
            EstData est = Estimate();
            var statement = est.ClaimInfo.GeneralLossRpt.Statement;
            statement.Deductible = 500;
            // UserSetValues is set along with the deductible, and SetDefaults is then expected to
            // leave the 500 in place.
            statement.UserSetValues = true;
            new GeneralLossDefaultValues(est).SetDefaults();
            Assert.Equal(500.0, est.ClaimInfo.GeneralLossRpt.Statement.Deductible, 2);
        }

        /// <summary>
        /// Returns the PNG bytes of a blank bitmap of the given size; only the width and height
        /// matter to the test.
        /// </summary>
        static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ANewImageGetsItsOwnThumbnail()
        {
            var photo = new PhotoObject { ImageBytes = Png(256, 128) };
            Assert.NotNull(photo.ThumbnailBytes);
            // A landscape image is replaced by a portrait one, so a thumbnail taller than it is
            // wide shows it was made again from the new image.
            photo.ImageBytes = Png(128, 256);
            using (var thumbnail = Image.FromStream(new MemoryStream(photo.ThumbnailBytes)))
                Assert.True(thumbnail.Height > thumbnail.Width);
        }
    }
}
