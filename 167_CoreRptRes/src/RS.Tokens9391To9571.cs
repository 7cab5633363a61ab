/*
 * Exposes string resources as static, get-only properties of RS, one per key from RES_TOK_9391
 * through RES_TOK_9571. Shorter keys such as RES_TOK_94, RES_TOK_941 and RES_TOK_950 are
 * interleaved where they fall in character-by-character order. Each getter passes its own name, as
 * a string literal, to RC.GetStr and returns that call's result, so callers write RS.RES_TOK_9400
 * instead of spelling the key by hand. The properties hold no state and do not depend on one
 * another, so they can be read in any order.
 */
namespace Core.Rpt.Res {
    
    
    public static partial class RS {
        
        /// <summary>
        /// Each property is static with only a getter, so callers read it as RS.RES_TOK_9391 and
        /// cannot assign to it. The Core.Sys.NotNull attribute is repeated on each property in this
        /// run, so a new property added here should carry it too to match its neighbours.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_9391 {
            // No field in this class stores the result, so each read makes a fresh RC.GetStr call:
            // two reads of the same property are two calls.
            get {
                // The literal is the key and matches the property name exactly. The compiler
                // checks the name callers use but not the text of the literal, so the two only
                // stay in step if they are edited together; renaming one alone would pair the
                // property with a different key.
                return RC.GetStr("RES_TOK_9391");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9392 {
            get {
                return RC.GetStr("RES_TOK_9392");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9393 {
            get {
                return RC.GetStr("RES_TOK_9393");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9394 {
            get {
                return RC.GetStr("RES_TOK_9394");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9395 {
            get {
                return RC.GetStr("RES_TOK_9395");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9396 {
            get {
                return RC.GetStr("RES_TOK_9396");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9397 {
            get {
                return RC.GetStr("RES_TOK_9397");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9398 {
            get {
                return RC.GetStr("RES_TOK_9398");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9399 {
            get {
                return RC.GetStr("RES_TOK_9399");
            }
        }
        
        /// <summary>
        /// RES_TOK_94 follows RES_TOK_9399 because the keys are ordered as text, not as numbers.
        /// After the shared "RES_TOK_9", the next characters are '3' and '4', and '3' sorts first,
        /// so 9399 comes before 94 even though it is the larger number.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_94 {
            get {
                return RC.GetStr("RES_TOK_94");
            }
        }
        
        /// <summary>
        /// RES_TOK_940 comes right after RES_TOK_94 because "94" is a prefix of "940", and a prefix
        /// sorts before any longer string that starts with it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_940 {
            get {
                return RC.GetStr("RES_TOK_940");
            }
        }
        
        /// <summary>
        /// RES_TOK_9400 comes after RES_TOK_940 for the same prefix reason. The four-digit keys
        /// 9400 to 9409 then follow in order until the next three-digit key.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_9400 {
            get {
                return RC.GetStr("RES_TOK_9400");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9401 {
            get {
                return RC.GetStr("RES_TOK_9401");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9402 {
            get {
                return RC.GetStr("RES_TOK_9402");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9403 {
            get {
                return RC.GetStr("RES_TOK_9403");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9404 {
            get {
                return RC.GetStr("RES_TOK_9404");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9405 {
            get {
                return RC.GetStr("RES_TOK_9405");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9406 {
            get {
                return RC.GetStr("RES_TOK_9406");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9407 {
            get {
                return RC.GetStr("RES_TOK_9407");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9408 {
            get {
                return RC.GetStr("RES_TOK_9408");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9409 {
            get {
                return RC.GetStr("RES_TOK_9409");
            }
        }
        
        /// <summary>
        /// RES_TOK_941 sits between RES_TOK_9409 and RES_TOK_9410. Comparing "9409" with "941", the
        /// first two digits match and the third is '0' against '1', so 9409 sorts first. "941" is a
        /// prefix of "9410", so it sorts before that.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_941 {
            get {
                return RC.GetStr("RES_TOK_941");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9410 {
            get {
                return RC.GetStr("RES_TOK_9410");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9411 {
            get {
                return RC.GetStr("RES_TOK_9411");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9412 {
            get {
                return RC.GetStr("RES_TOK_9412");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9413 {
            get {
                return RC.GetStr("RES_TOK_9413");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9414 {
            get {
                return RC.GetStr("RES_TOK_9414");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9415 {
            get {
                return RC.GetStr("RES_TOK_9415");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9416 {
            get {
                return RC.GetStr("RES_TOK_9416");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9417 {
            get {
                return RC.GetStr("RES_TOK_9417");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9418 {
            get {
                return RC.GetStr("RES_TOK_9418");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9419 {
            get {
                return RC.GetStr("RES_TOK_9419");
            }
        }
        
        /// <summary>
        /// RES_TOK_942 follows RES_TOK_9419 because the third digit is '1' against '2'. It precedes
        /// RES_TOK_9420 because it is a prefix of it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_942 {
            get {
                return RC.GetStr("RES_TOK_942");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9420 {
            get {
                return RC.GetStr("RES_TOK_9420");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9421 {
            get {
                return RC.GetStr("RES_TOK_9421");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9422 {
            get {
                return RC.GetStr("RES_TOK_9422");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9423 {
            get {
                return RC.GetStr("RES_TOK_9423");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9424 {
            get {
                return RC.GetStr("RES_TOK_9424");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9425 {
            get {
                return RC.GetStr("RES_TOK_9425");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9426 {
            get {
                return RC.GetStr("RES_TOK_9426");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9427 {
            get {
                return RC.GetStr("RES_TOK_9427");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9428 {
            get {
                return RC.GetStr("RES_TOK_9428");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9429 {
            get {
                return RC.GetStr("RES_TOK_9429");
            }
        }
        
        /// <summary>
        /// RES_TOK_943 follows RES_TOK_9429 because the third digits are '2' and '3'. It comes
        /// before RES_TOK_9430, which it prefixes, and that key starts the next block of ten.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_943 {
            get {
                return RC.GetStr("RES_TOK_943");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9430 {
            get {
                return RC.GetStr("RES_TOK_9430");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9431 {
            get {
                return RC.GetStr("RES_TOK_9431");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9432 {
            get {
                return RC.GetStr("RES_TOK_9432");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9433 {
            get {
                return RC.GetStr("RES_TOK_9433");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9434 {
            get {
                return RC.GetStr("RES_TOK_9434");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9435 {
            get {
                return RC.GetStr("RES_TOK_9435");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9436 {
            get {
                return RC.GetStr("RES_TOK_9436");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9437 {
            get {
                return RC.GetStr("RES_TOK_9437");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9438 {
            get {
                return RC.GetStr("RES_TOK_9438");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9439 {
            get {
                return RC.GetStr("RES_TOK_9439");
            }
        }
        
        /// <summary>
        /// RES_TOK_944 follows RES_TOK_9439 because '3' sorts before '4' at the third digit. It
        /// then opens the run from RES_TOK_9440 to RES_TOK_9449, each of which it prefixes.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_944 {
            get {
                return RC.GetStr("RES_TOK_944");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9440 {
            get {
                return RC.GetStr("RES_TOK_9440");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9441 {
            get {
                return RC.GetStr("RES_TOK_9441");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9442 {
            get {
                return RC.GetStr("RES_TOK_9442");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9443 {
            get {
                return RC.GetStr("RES_TOK_9443");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9444 {
            get {
                return RC.GetStr("RES_TOK_9444");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9445 {
            get {
                return RC.GetStr("RES_TOK_9445");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9446 {
            get {
                return RC.GetStr("RES_TOK_9446");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9447 {
            get {
                return RC.GetStr("RES_TOK_9447");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9448 {
            get {
                return RC.GetStr("RES_TOK_9448");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9449 {
            get {
                return RC.GetStr("RES_TOK_9449");
            }
        }
        
        /// <summary>
        /// RES_TOK_945 sorts after RES_TOK_9449 because the third digit is '4' against '5'. It
        /// sorts before RES_TOK_9450 because it is a prefix of it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_945 {
            get {
                return RC.GetStr("RES_TOK_945");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9450 {
            get {
                return RC.GetStr("RES_TOK_9450");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9451 {
            get {
                return RC.GetStr("RES_TOK_9451");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9452 {
            get {
                return RC.GetStr("RES_TOK_9452");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9453 {
            get {
                return RC.GetStr("RES_TOK_9453");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9454 {
            get {
                return RC.GetStr("RES_TOK_9454");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9455 {
            get {
                return RC.GetStr("RES_TOK_9455");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9456 {
            get {
                return RC.GetStr("RES_TOK_9456");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9457 {
            get {
                return RC.GetStr("RES_TOK_9457");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9458 {
            get {
                return RC.GetStr("RES_TOK_9458");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9459 {
            get {
                return RC.GetStr("RES_TOK_9459");
            }
        }
        
        /// <summary>
        /// RES_TOK_946 follows RES_TOK_9459 because of the third digit, '5' against '6'. It
        /// precedes RES_TOK_9460 as its prefix.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_946 {
            get {
                return RC.GetStr("RES_TOK_946");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9460 {
            get {
                return RC.GetStr("RES_TOK_9460");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9461 {
            get {
                return RC.GetStr("RES_TOK_9461");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9462 {
            get {
                return RC.GetStr("RES_TOK_9462");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9463 {
            get {
                return RC.GetStr("RES_TOK_9463");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9464 {
            get {
                return RC.GetStr("RES_TOK_9464");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9465 {
            get {
                return RC.GetStr("RES_TOK_9465");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9466 {
            get {
                return RC.GetStr("RES_TOK_9466");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9467 {
            get {
                return RC.GetStr("RES_TOK_9467");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9468 {
            get {
                return RC.GetStr("RES_TOK_9468");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9469 {
            get {
                return RC.GetStr("RES_TOK_9469");
            }
        }
        
        /// <summary>
        /// RES_TOK_947 comes after RES_TOK_9459's successor block ends at RES_TOK_9469, since the
        /// third digit is '6' against '7'. It comes before RES_TOK_9470, which it prefixes.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_947 {
            get {
                return RC.GetStr("RES_TOK_947");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9470 {
            get {
                return RC.GetStr("RES_TOK_9470");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9471 {
            get {
                return RC.GetStr("RES_TOK_9471");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9472 {
            get {
                return RC.GetStr("RES_TOK_9472");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9473 {
            get {
                return RC.GetStr("RES_TOK_9473");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9474 {
            get {
                return RC.GetStr("RES_TOK_9474");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9475 {
            get {
                return RC.GetStr("RES_TOK_9475");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9476 {
            get {
                return RC.GetStr("RES_TOK_9476");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9477 {
            get {
                return RC.GetStr("RES_TOK_9477");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9478 {
            get {
                return RC.GetStr("RES_TOK_9478");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9479 {
            get {
                return RC.GetStr("RES_TOK_9479");
            }
        }
        
        /// <summary>
        /// RES_TOK_948 sorts after RES_TOK_9479 because the third digit is '7' against '8'. It
        /// sorts before RES_TOK_9480, which begins with it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_948 {
            get {
                return RC.GetStr("RES_TOK_948");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9480 {
            get {
                return RC.GetStr("RES_TOK_9480");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9481 {
            get {
                return RC.GetStr("RES_TOK_9481");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9482 {
            get {
                return RC.GetStr("RES_TOK_9482");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9483 {
            get {
                return RC.GetStr("RES_TOK_9483");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9484 {
            get {
                return RC.GetStr("RES_TOK_9484");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9485 {
            get {
                return RC.GetStr("RES_TOK_9485");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9486 {
            get {
                return RC.GetStr("RES_TOK_9486");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9487 {
            get {
                return RC.GetStr("RES_TOK_9487");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9488 {
            get {
                return RC.GetStr("RES_TOK_9488");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9489 {
            get {
                return RC.GetStr("RES_TOK_9489");
            }
        }
        
        /// <summary>
        /// RES_TOK_949 follows RES_TOK_9489 because of the third digit, '8' against '9'. It
        /// precedes RES_TOK_9490, which it prefixes. The block from 9490 to 9499 is the last one
        /// starting with "94".
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_949 {
            get {
                return RC.GetStr("RES_TOK_949");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9490 {
            get {
                return RC.GetStr("RES_TOK_9490");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9491 {
            get {
                return RC.GetStr("RES_TOK_9491");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9492 {
            get {
                return RC.GetStr("RES_TOK_9492");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9493 {
            get {
                return RC.GetStr("RES_TOK_9493");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9494 {
            get {
                return RC.GetStr("RES_TOK_9494");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9495 {
            get {
                return RC.GetStr("RES_TOK_9495");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9496 {
            get {
                return RC.GetStr("RES_TOK_9496");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9497 {
            get {
                return RC.GetStr("RES_TOK_9497");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9498 {
            get {
                return RC.GetStr("RES_TOK_9498");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9499 {
            get {
                return RC.GetStr("RES_TOK_9499");
            }
        }
        
        /// <summary>
        /// RES_TOK_95 sits after RES_TOK_9499 because the second digit is '4' against '5', so every
        /// key starting "94" comes first. "95" is a prefix of every key below it up to
        /// RES_TOK_9571.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_95 {
            get {
                return RC.GetStr("RES_TOK_95");
            }
        }
        
        /// <summary>
        /// RES_TOK_950 follows RES_TOK_95 as its extension by one digit, mirroring how RES_TOK_940
        /// follows RES_TOK_94 earlier in the run.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_950 {
            get {
                return RC.GetStr("RES_TOK_950");
            }
        }
        
        /// <summary>
        /// RES_TOK_9500 comes after RES_TOK_950, which it extends. It starts the four-digit keys
        /// whose first three digits are 950.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_9500 {
            get {
                return RC.GetStr("RES_TOK_9500");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9501 {
            get {
                return RC.GetStr("RES_TOK_9501");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9502 {
            get {
                return RC.GetStr("RES_TOK_9502");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9503 {
            get {
                return RC.GetStr("RES_TOK_9503");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9504 {
            get {
                return RC.GetStr("RES_TOK_9504");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9505 {
            get {
                return RC.GetStr("RES_TOK_9505");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9506 {
            get {
                return RC.GetStr("RES_TOK_9506");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9507 {
            get {
                return RC.GetStr("RES_TOK_9507");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9508 {
            get {
                return RC.GetStr("RES_TOK_9508");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9509 {
            get {
                return RC.GetStr("RES_TOK_9509");
            }
        }
        
        /// <summary>
        /// RES_TOK_951 lies between RES_TOK_9509 and RES_TOK_9510. "9509" against "951" differs at
        /// the third digit, '0' against '1', and "951" is a prefix of "9510".
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_951 {
            get {
                return RC.GetStr("RES_TOK_951");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9510 {
            get {
                return RC.GetStr("RES_TOK_9510");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9511 {
            get {
                return RC.GetStr("RES_TOK_9511");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9512 {
            get {
                return RC.GetStr("RES_TOK_9512");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9513 {
            get {
                return RC.GetStr("RES_TOK_9513");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9514 {
            get {
                return RC.GetStr("RES_TOK_9514");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9515 {
            get {
                return RC.GetStr("RES_TOK_9515");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9516 {
            get {
                return RC.GetStr("RES_TOK_9516");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9517 {
            get {
                return RC.GetStr("RES_TOK_9517");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9518 {
            get {
                return RC.GetStr("RES_TOK_9518");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9519 {
            get {
                return RC.GetStr("RES_TOK_9519");
            }
        }
        
        /// <summary>
        /// RES_TOK_952 follows RES_TOK_9519 because the third digit is '1' against '2'. It precedes
        /// RES_TOK_9520, which starts with it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_952 {
            get {
                return RC.GetStr("RES_TOK_952");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9520 {
            get {
                return RC.GetStr("RES_TOK_9520");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9521 {
            get {
                return RC.GetStr("RES_TOK_9521");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9522 {
            get {
                return RC.GetStr("RES_TOK_9522");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9523 {
            get {
                return RC.GetStr("RES_TOK_9523");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9524 {
            get {
                return RC.GetStr("RES_TOK_9524");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9525 {
            get {
                return RC.GetStr("RES_TOK_9525");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9526 {
            get {
                return RC.GetStr("RES_TOK_9526");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9527 {
            get {
                return RC.GetStr("RES_TOK_9527");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9528 {
            get {
                return RC.GetStr("RES_TOK_9528");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9529 {
            get {
                return RC.GetStr("RES_TOK_9529");
            }
        }
        
        /// <summary>
        /// RES_TOK_953 sorts after RES_TOK_9529 because of the third digit, '2' against '3'. It
        /// sorts before RES_TOK_9530, which it prefixes.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_953 {
            get {
                return RC.GetStr("RES_TOK_953");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9530 {
            get {
                return RC.GetStr("RES_TOK_9530");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9531 {
            get {
                return RC.GetStr("RES_TOK_9531");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9532 {
            get {
                return RC.GetStr("RES_TOK_9532");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9533 {
            get {
                return RC.GetStr("RES_TOK_9533");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9534 {
            get {
                return RC.GetStr("RES_TOK_9534");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9535 {
            get {
                return RC.GetStr("RES_TOK_9535");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9536 {
            get {
                return RC.GetStr("RES_TOK_9536");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9537 {
            get {
                return RC.GetStr("RES_TOK_9537");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9538 {
            get {
                return RC.GetStr("RES_TOK_9538");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9539 {
            get {
                return RC.GetStr("RES_TOK_9539");
            }
        }
        
        /// <summary>
        /// RES_TOK_954 follows RES_TOK_9539 because '3' comes before '4' at the third digit. It
        /// comes before RES_TOK_9540, which begins with it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_954 {
            get {
                return RC.GetStr("RES_TOK_954");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9540 {
            get {
                return RC.GetStr("RES_TOK_9540");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9541 {
            get {
                return RC.GetStr("RES_TOK_9541");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9542 {
            get {
                return RC.GetStr("RES_TOK_9542");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9543 {
            get {
                return RC.GetStr("RES_TOK_9543");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9544 {
            get {
                return RC.GetStr("RES_TOK_9544");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9545 {
            get {
                return RC.GetStr("RES_TOK_9545");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9546 {
            get {
                return RC.GetStr("RES_TOK_9546");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9547 {
            get {
                return RC.GetStr("RES_TOK_9547");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9548 {
            get {
                return RC.GetStr("RES_TOK_9548");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9549 {
            get {
                return RC.GetStr("RES_TOK_9549");
            }
        }
        
        /// <summary>
        /// RES_TOK_955 comes after RES_TOK_9549 because the third digits are '4' and '5'. It comes
        /// before RES_TOK_9550 as its prefix.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_955 {
            get {
                return RC.GetStr("RES_TOK_955");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9550 {
            get {
                return RC.GetStr("RES_TOK_9550");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9551 {
            get {
                return RC.GetStr("RES_TOK_9551");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9552 {
            get {
                return RC.GetStr("RES_TOK_9552");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9553 {
            get {
                return RC.GetStr("RES_TOK_9553");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9554 {
            get {
                return RC.GetStr("RES_TOK_9554");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9555 {
            get {
                return RC.GetStr("RES_TOK_9555");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9556 {
            get {
                return RC.GetStr("RES_TOK_9556");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9557 {
            get {
                return RC.GetStr("RES_TOK_9557");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9558 {
            get {
                return RC.GetStr("RES_TOK_9558");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9559 {
            get {
                return RC.GetStr("RES_TOK_9559");
            }
        }
        
        /// <summary>
        /// RES_TOK_956 follows RES_TOK_9559 because of the third digit, '5' against '6'. It
        /// precedes RES_TOK_9560, which it prefixes.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_956 {
            get {
                return RC.GetStr("RES_TOK_956");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9560 {
            get {
                return RC.GetStr("RES_TOK_9560");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9561 {
            get {
                return RC.GetStr("RES_TOK_9561");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9562 {
            get {
                return RC.GetStr("RES_TOK_9562");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9563 {
            get {
                return RC.GetStr("RES_TOK_9563");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9564 {
            get {
                return RC.GetStr("RES_TOK_9564");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9565 {
            get {
                return RC.GetStr("RES_TOK_9565");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9566 {
            get {
                return RC.GetStr("RES_TOK_9566");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9567 {
            get {
                return RC.GetStr("RES_TOK_9567");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9568 {
            get {
                return RC.GetStr("RES_TOK_9568");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9569 {
            get {
                return RC.GetStr("RES_TOK_9569");
            }
        }
        
        /// <summary>
        /// RES_TOK_957 falls between RES_TOK_9569 and RES_TOK_9570. "9569" against "957" differs at
        /// the third digit, '6' against '7', and "957" is a prefix of "9570". Only RES_TOK_9570 and
        /// RES_TOK_9571 follow it.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_957 {
            get {
                return RC.GetStr("RES_TOK_957");
            }
        }
        
        [Core.Sys.NotNull()]
        public static string RES_TOK_9570 {
            get {
                return RC.GetStr("RES_TOK_9570");
            }
        }
        
        /// <summary>
        /// RES_TOK_9571 is the last key here. A new key would be placed by the same text ordering:
        /// for example, RES_TOK_958 would come after it, because at the third digit '7' sorts
        /// before '8'.
        /// </summary>
        [Core.Sys.NotNull()]
        public static string RES_TOK_9571 {
            get {
                return RC.GetStr("RES_TOK_9571");
            }
        }
    }
}
