/*
 * Exposes read-only static string properties on the partial class RS. Each one passes a fixed key
 * to RC.GetStr and returns that call's result, with no caching or change in between. Every key
 * literal is spelled exactly like its property's name, so reading RS.RES_TOK_9300 passes
 * "RES_TOK_9300" to the lookup. The getter body runs on every access, so each read repeats the
 * lookup rather than reusing an earlier result. Members are ordered by ordinal string comparison
 * of their names, not by numeric value, which is why shorter names such as RES_TOK_93 sit among
 * the four-digit ones.
 */
using System;
namespace Jalterel.Core.ResourceStrings.Report
{
    using Jalterel.Core.ResourceStrings;

    public static partial class RS
    {
        /// <summary>
        /// The getter keeps no state of its own. The key is a compile-time literal and the call is
        /// the only work, so the value depends wholly on what RC.GetStr yields for that key when
        /// the property is read. There is no setter, so callers cannot replace a value through this
        /// property. Renaming the property without editing the literal would leave the new name
        /// reading the old key, since only matching text ties the two together.
        /// </summary>
        public static String RES_TOK_9291 {   get { return RC.GetStr("RES_TOK_9291"); } }
        public static String RES_TOK_9292 {   get { return RC.GetStr("RES_TOK_9292"); } }
        public static String RES_TOK_9293 {   get { return RC.GetStr("RES_TOK_9293"); } }
        public static String RES_TOK_9294 {   get { return RC.GetStr("RES_TOK_9294"); } }
        public static String RES_TOK_9295 {   get { return RC.GetStr("RES_TOK_9295"); } }
        public static String RES_TOK_9296 {   get { return RC.GetStr("RES_TOK_9296"); } }
        public static String RES_TOK_9297 {   get { return RC.GetStr("RES_TOK_9297"); } }
        public static String RES_TOK_9298 {   get { return RC.GetStr("RES_TOK_9298"); } }
        public static String RES_TOK_9299 {   get { return RC.GetStr("RES_TOK_9299"); } }
        /// <summary>
        /// RES_TOK_93 comes after RES_TOK_9299 because the names are compared character by
        /// character. Both share "RES_TOK_9", then the next characters are '2' and '3', and '2' is
        /// smaller, so every 92xx name comes first. This order is only a layout convention, since
        /// C# places no requirement on member order.
        /// </summary>
        public static String RES_TOK_93 {   get { return RC.GetStr("RES_TOK_93"); } }
        /// <summary>
        /// RES_TOK_930 follows RES_TOK_93 because "RES_TOK_93" is a prefix of it, and a prefix
        /// sorts before any longer string that extends it. The same rule puts RES_TOK_9300 directly
        /// after this line.
        /// </summary>
        public static String RES_TOK_930 {   get { return RC.GetStr("RES_TOK_930"); } }
        /// <summary>
        /// RES_TOK_9300 through RES_TOK_9309 all extend "RES_TOK_930", so they come next. The run
        /// ends at 9309 because comparing "RES_TOK_9309" with "RES_TOK_931" first differs at '0'
        /// against '1', which moves 931 after it.
        /// </summary>
        public static String RES_TOK_9300 {   get { return RC.GetStr("RES_TOK_9300"); } }
        public static String RES_TOK_9301 {   get { return RC.GetStr("RES_TOK_9301"); } }
        public static String RES_TOK_9302 {   get { return RC.GetStr("RES_TOK_9302"); } }
        public static String RES_TOK_9303 {   get { return RC.GetStr("RES_TOK_9303"); } }
        public static String RES_TOK_9304 {   get { return RC.GetStr("RES_TOK_9304"); } }
        public static String RES_TOK_9305 {   get { return RC.GetStr("RES_TOK_9305"); } }
        public static String RES_TOK_9306 {   get { return RC.GetStr("RES_TOK_9306"); } }
        public static String RES_TOK_9307 {   get { return RC.GetStr("RES_TOK_9307"); } }
        public static String RES_TOK_9308 {   get { return RC.GetStr("RES_TOK_9308"); } }
        public static String RES_TOK_9309 {   get { return RC.GetStr("RES_TOK_9309"); } }
        /// <summary>
        /// RES_TOK_931 opens a group of eleven names, itself plus 9310 to 9319. The groups headed
        /// by 932 through 939 below repeat that same shape.
        /// </summary>
        public static String RES_TOK_931 {   get { return RC.GetStr("RES_TOK_931"); } }
        public static String RES_TOK_9310 {   get { return RC.GetStr("RES_TOK_9310"); } }
        public static String RES_TOK_9311 {   get { return RC.GetStr("RES_TOK_9311"); } }
        public static String RES_TOK_9312 {   get { return RC.GetStr("RES_TOK_9312"); } }
        public static String RES_TOK_9313 {   get { return RC.GetStr("RES_TOK_9313"); } }
        public static String RES_TOK_9314 {   get { return RC.GetStr("RES_TOK_9314"); } }
        public static String RES_TOK_9315 {   get { return RC.GetStr("RES_TOK_9315"); } }
        public static String RES_TOK_9316 {   get { return RC.GetStr("RES_TOK_9316"); } }
        public static String RES_TOK_9317 {   get { return RC.GetStr("RES_TOK_9317"); } }
        public static String RES_TOK_9318 {   get { return RC.GetStr("RES_TOK_9318"); } }
        public static String RES_TOK_9319 {   get { return RC.GetStr("RES_TOK_9319"); } }
        public static String RES_TOK_932 {   get { return RC.GetStr("RES_TOK_932"); } }
        public static String RES_TOK_9320 {   get { return RC.GetStr("RES_TOK_9320"); } }
        public static String RES_TOK_9321 {   get { return RC.GetStr("RES_TOK_9321"); } }
        public static String RES_TOK_9322 {   get { return RC.GetStr("RES_TOK_9322"); } }
        public static String RES_TOK_9323 {   get { return RC.GetStr("RES_TOK_9323"); } }
        public static String RES_TOK_9324 {   get { return RC.GetStr("RES_TOK_9324"); } }
        public static String RES_TOK_9325 {   get { return RC.GetStr("RES_TOK_9325"); } }
        public static String RES_TOK_9326 {   get { return RC.GetStr("RES_TOK_9326"); } }
        public static String RES_TOK_9327 {   get { return RC.GetStr("RES_TOK_9327"); } }
        public static String RES_TOK_9328 {   get { return RC.GetStr("RES_TOK_9328"); } }
        public static String RES_TOK_9329 {   get { return RC.GetStr("RES_TOK_9329"); } }
        /// <summary>
        /// Every key is a string literal, so a typo inside the quotes compiles without complaint.
        /// The compiler checks only the property name at call sites, not whether the literal
        /// matches it.
        /// </summary>
        public static String RES_TOK_933 {   get { return RC.GetStr("RES_TOK_933"); } }
        public static String RES_TOK_9330 {   get { return RC.GetStr("RES_TOK_9330"); } }
        public static String RES_TOK_9331 {   get { return RC.GetStr("RES_TOK_9331"); } }
        public static String RES_TOK_9332 {   get { return RC.GetStr("RES_TOK_9332"); } }
        public static String RES_TOK_9333 {   get { return RC.GetStr("RES_TOK_9333"); } }
        public static String RES_TOK_9334 {   get { return RC.GetStr("RES_TOK_9334"); } }
        public static String RES_TOK_9335 {   get { return RC.GetStr("RES_TOK_9335"); } }
        public static String RES_TOK_9336 {   get { return RC.GetStr("RES_TOK_9336"); } }
        public static String RES_TOK_9337 {   get { return RC.GetStr("RES_TOK_9337"); } }
        public static String RES_TOK_9338 {   get { return RC.GetStr("RES_TOK_9338"); } }
        public static String RES_TOK_9339 {   get { return RC.GetStr("RES_TOK_9339"); } }
        public static String RES_TOK_934 {   get { return RC.GetStr("RES_TOK_934"); } }
        public static String RES_TOK_9340 {   get { return RC.GetStr("RES_TOK_9340"); } }
        public static String RES_TOK_9341 {   get { return RC.GetStr("RES_TOK_9341"); } }
        public static String RES_TOK_9342 {   get { return RC.GetStr("RES_TOK_9342"); } }
        public static String RES_TOK_9343 {   get { return RC.GetStr("RES_TOK_9343"); } }
        public static String RES_TOK_9344 {   get { return RC.GetStr("RES_TOK_9344"); } }
        public static String RES_TOK_9345 {   get { return RC.GetStr("RES_TOK_9345"); } }
        public static String RES_TOK_9346 {   get { return RC.GetStr("RES_TOK_9346"); } }
        public static String RES_TOK_9347 {   get { return RC.GetStr("RES_TOK_9347"); } }
        public static String RES_TOK_9348 {   get { return RC.GetStr("RES_TOK_9348"); } }
        public static String RES_TOK_9349 {   get { return RC.GetStr("RES_TOK_9349"); } }
        public static String RES_TOK_935 {   get { return RC.GetStr("RES_TOK_935"); } }
        public static String RES_TOK_9350 {   get { return RC.GetStr("RES_TOK_9350"); } }
        public static String RES_TOK_9351 {   get { return RC.GetStr("RES_TOK_9351"); } }
        public static String RES_TOK_9352 {   get { return RC.GetStr("RES_TOK_9352"); } }
        public static String RES_TOK_9353 {   get { return RC.GetStr("RES_TOK_9353"); } }
        public static String RES_TOK_9354 {   get { return RC.GetStr("RES_TOK_9354"); } }
        public static String RES_TOK_9355 {   get { return RC.GetStr("RES_TOK_9355"); } }
        public static String RES_TOK_9356 {   get { return RC.GetStr("RES_TOK_9356"); } }
        public static String RES_TOK_9357 {   get { return RC.GetStr("RES_TOK_9357"); } }
        public static String RES_TOK_9358 {   get { return RC.GetStr("RES_TOK_9358"); } }
        public static String RES_TOK_9359 {   get { return RC.GetStr("RES_TOK_9359"); } }
        public static String RES_TOK_936 {   get { return RC.GetStr("RES_TOK_936"); } }
        public static String RES_TOK_9360 {   get { return RC.GetStr("RES_TOK_9360"); } }
        public static String RES_TOK_9361 {   get { return RC.GetStr("RES_TOK_9361"); } }
        public static String RES_TOK_9362 {   get { return RC.GetStr("RES_TOK_9362"); } }
        public static String RES_TOK_9363 {   get { return RC.GetStr("RES_TOK_9363"); } }
        public static String RES_TOK_9364 {   get { return RC.GetStr("RES_TOK_9364"); } }
        public static String RES_TOK_9365 {   get { return RC.GetStr("RES_TOK_9365"); } }
        public static String RES_TOK_9366 {   get { return RC.GetStr("RES_TOK_9366"); } }
        public static String RES_TOK_9367 {   get { return RC.GetStr("RES_TOK_9367"); } }
        public static String RES_TOK_9368 {   get { return RC.GetStr("RES_TOK_9368"); } }
        public static String RES_TOK_9369 {   get { return RC.GetStr("RES_TOK_9369"); } }
        public static String RES_TOK_937 {   get { return RC.GetStr("RES_TOK_937"); } }
        public static String RES_TOK_9370 {   get { return RC.GetStr("RES_TOK_9370"); } }
        public static String RES_TOK_9371 {   get { return RC.GetStr("RES_TOK_9371"); } }
        public static String RES_TOK_9372 {   get { return RC.GetStr("RES_TOK_9372"); } }
        public static String RES_TOK_9373 {   get { return RC.GetStr("RES_TOK_9373"); } }
        public static String RES_TOK_9374 {   get { return RC.GetStr("RES_TOK_9374"); } }
        public static String RES_TOK_9375 {   get { return RC.GetStr("RES_TOK_9375"); } }
        public static String RES_TOK_9376 {   get { return RC.GetStr("RES_TOK_9376"); } }
        public static String RES_TOK_9377 {   get { return RC.GetStr("RES_TOK_9377"); } }
        public static String RES_TOK_9378 {   get { return RC.GetStr("RES_TOK_9378"); } }
        public static String RES_TOK_9379 {   get { return RC.GetStr("RES_TOK_9379"); } }
        /// <summary>
        /// RS is declared static, so these members are reached only through the type name. No
        /// instance exists that could hold per-caller values.
        /// </summary>
        public static String RES_TOK_938 {   get { return RC.GetStr("RES_TOK_938"); } }
        public static String RES_TOK_9380 {   get { return RC.GetStr("RES_TOK_9380"); } }
        public static String RES_TOK_9381 {   get { return RC.GetStr("RES_TOK_9381"); } }
        public static String RES_TOK_9382 {   get { return RC.GetStr("RES_TOK_9382"); } }
        public static String RES_TOK_9383 {   get { return RC.GetStr("RES_TOK_9383"); } }
        public static String RES_TOK_9384 {   get { return RC.GetStr("RES_TOK_9384"); } }
        public static String RES_TOK_9385 {   get { return RC.GetStr("RES_TOK_9385"); } }
        public static String RES_TOK_9386 {   get { return RC.GetStr("RES_TOK_9386"); } }
        public static String RES_TOK_9387 {   get { return RC.GetStr("RES_TOK_9387"); } }
        public static String RES_TOK_9388 {   get { return RC.GetStr("RES_TOK_9388"); } }
        public static String RES_TOK_9389 {   get { return RC.GetStr("RES_TOK_9389"); } }
        /// <summary>
        /// RES_TOK_939 and 9390 to 9399 close the 93 range. After "RES_TOK_9399", the next name in
        /// ordinal order is "RES_TOK_94", because '3' is less than '4' at the first character where
        /// they differ.
        /// </summary>
        public static String RES_TOK_939 {   get { return RC.GetStr("RES_TOK_939"); } }
        public static String RES_TOK_9390 {   get { return RC.GetStr("RES_TOK_9390"); } }
        public static String RES_TOK_9391 {   get { return RC.GetStr("RES_TOK_9391"); } }
        public static String RES_TOK_9392 {   get { return RC.GetStr("RES_TOK_9392"); } }
        public static String RES_TOK_9393 {   get { return RC.GetStr("RES_TOK_9393"); } }
        public static String RES_TOK_9394 {   get { return RC.GetStr("RES_TOK_9394"); } }
        public static String RES_TOK_9395 {   get { return RC.GetStr("RES_TOK_9395"); } }
        public static String RES_TOK_9396 {   get { return RC.GetStr("RES_TOK_9396"); } }
        public static String RES_TOK_9397 {   get { return RC.GetStr("RES_TOK_9397"); } }
        public static String RES_TOK_9398 {   get { return RC.GetStr("RES_TOK_9398"); } }
        public static String RES_TOK_9399 {   get { return RC.GetStr("RES_TOK_9399"); } }
        /// <summary>
        /// RES_TOK_94 starts a block shaped exactly like the 93 block. It has the bare two-digit
        /// name, then 940 followed by 9400 to 9409, and so on up to 949 with 9490 to 9499. A
        /// missing or extra key shows up as a break in this pattern.
        /// </summary>
        public static String RES_TOK_94 {   get { return RC.GetStr("RES_TOK_94"); } }
        public static String RES_TOK_940 {   get { return RC.GetStr("RES_TOK_940"); } }
        public static String RES_TOK_9400 {   get { return RC.GetStr("RES_TOK_9400"); } }
        public static String RES_TOK_9401 {   get { return RC.GetStr("RES_TOK_9401"); } }
        public static String RES_TOK_9402 {   get { return RC.GetStr("RES_TOK_9402"); } }
        public static String RES_TOK_9403 {   get { return RC.GetStr("RES_TOK_9403"); } }
        public static String RES_TOK_9404 {   get { return RC.GetStr("RES_TOK_9404"); } }
        public static String RES_TOK_9405 {   get { return RC.GetStr("RES_TOK_9405"); } }
        public static String RES_TOK_9406 {   get { return RC.GetStr("RES_TOK_9406"); } }
        public static String RES_TOK_9407 {   get { return RC.GetStr("RES_TOK_9407"); } }
        public static String RES_TOK_9408 {   get { return RC.GetStr("RES_TOK_9408"); } }
        public static String RES_TOK_9409 {   get { return RC.GetStr("RES_TOK_9409"); } }
        public static String RES_TOK_941 {   get { return RC.GetStr("RES_TOK_941"); } }
        public static String RES_TOK_9410 {   get { return RC.GetStr("RES_TOK_9410"); } }
        public static String RES_TOK_9411 {   get { return RC.GetStr("RES_TOK_9411"); } }
        public static String RES_TOK_9412 {   get { return RC.GetStr("RES_TOK_9412"); } }
        public static String RES_TOK_9413 {   get { return RC.GetStr("RES_TOK_9413"); } }
        public static String RES_TOK_9414 {   get { return RC.GetStr("RES_TOK_9414"); } }
        public static String RES_TOK_9415 {   get { return RC.GetStr("RES_TOK_9415"); } }
        public static String RES_TOK_9416 {   get { return RC.GetStr("RES_TOK_9416"); } }
        public static String RES_TOK_9417 {   get { return RC.GetStr("RES_TOK_9417"); } }
        public static String RES_TOK_9418 {   get { return RC.GetStr("RES_TOK_9418"); } }
        public static String RES_TOK_9419 {   get { return RC.GetStr("RES_TOK_9419"); } }
        public static String RES_TOK_942 {   get { return RC.GetStr("RES_TOK_942"); } }
        public static String RES_TOK_9420 {   get { return RC.GetStr("RES_TOK_9420"); } }
        public static String RES_TOK_9421 {   get { return RC.GetStr("RES_TOK_9421"); } }
        public static String RES_TOK_9422 {   get { return RC.GetStr("RES_TOK_9422"); } }
        public static String RES_TOK_9423 {   get { return RC.GetStr("RES_TOK_9423"); } }
        public static String RES_TOK_9424 {   get { return RC.GetStr("RES_TOK_9424"); } }
        public static String RES_TOK_9425 {   get { return RC.GetStr("RES_TOK_9425"); } }
        public static String RES_TOK_9426 {   get { return RC.GetStr("RES_TOK_9426"); } }
        public static String RES_TOK_9427 {   get { return RC.GetStr("RES_TOK_9427"); } }
        public static String RES_TOK_9428 {   get { return RC.GetStr("RES_TOK_9428"); } }
        public static String RES_TOK_9429 {   get { return RC.GetStr("RES_TOK_9429"); } }
        public static String RES_TOK_943 {   get { return RC.GetStr("RES_TOK_943"); } }
        public static String RES_TOK_9430 {   get { return RC.GetStr("RES_TOK_9430"); } }
        public static String RES_TOK_9431 {   get { return RC.GetStr("RES_TOK_9431"); } }
        public static String RES_TOK_9432 {   get { return RC.GetStr("RES_TOK_9432"); } }
        public static String RES_TOK_9433 {   get { return RC.GetStr("RES_TOK_9433"); } }
        public static String RES_TOK_9434 {   get { return RC.GetStr("RES_TOK_9434"); } }
        public static String RES_TOK_9435 {   get { return RC.GetStr("RES_TOK_9435"); } }
        public static String RES_TOK_9436 {   get { return RC.GetStr("RES_TOK_9436"); } }
        public static String RES_TOK_9437 {   get { return RC.GetStr("RES_TOK_9437"); } }
        public static String RES_TOK_9438 {   get { return RC.GetStr("RES_TOK_9438"); } }
        public static String RES_TOK_9439 {   get { return RC.GetStr("RES_TOK_9439"); } }
        /// <summary>
        /// Property names must be unique across every declaration of the partial class RS, so
        /// adding a name already declared elsewhere in RS is a compile error. Two different
        /// properties passing the same literal would compile, and both would return the same lookup
        /// result.
        /// </summary>
        public static String RES_TOK_944 {   get { return RC.GetStr("RES_TOK_944"); } }
        public static String RES_TOK_9440 {   get { return RC.GetStr("RES_TOK_9440"); } }
        public static String RES_TOK_9441 {   get { return RC.GetStr("RES_TOK_9441"); } }
        public static String RES_TOK_9442 {   get { return RC.GetStr("RES_TOK_9442"); } }
        public static String RES_TOK_9443 {   get { return RC.GetStr("RES_TOK_9443"); } }
        public static String RES_TOK_9444 {   get { return RC.GetStr("RES_TOK_9444"); } }
        public static String RES_TOK_9445 {   get { return RC.GetStr("RES_TOK_9445"); } }
        public static String RES_TOK_9446 {   get { return RC.GetStr("RES_TOK_9446"); } }
        public static String RES_TOK_9447 {   get { return RC.GetStr("RES_TOK_9447"); } }
        public static String RES_TOK_9448 {   get { return RC.GetStr("RES_TOK_9448"); } }
        public static String RES_TOK_9449 {   get { return RC.GetStr("RES_TOK_9449"); } }
        public static String RES_TOK_945 {   get { return RC.GetStr("RES_TOK_945"); } }
        public static String RES_TOK_9450 {   get { return RC.GetStr("RES_TOK_9450"); } }
        public static String RES_TOK_9451 {   get { return RC.GetStr("RES_TOK_9451"); } }
        public static String RES_TOK_9452 {   get { return RC.GetStr("RES_TOK_9452"); } }
        public static String RES_TOK_9453 {   get { return RC.GetStr("RES_TOK_9453"); } }
        public static String RES_TOK_9454 {   get { return RC.GetStr("RES_TOK_9454"); } }
        public static String RES_TOK_9455 {   get { return RC.GetStr("RES_TOK_9455"); } }
        public static String RES_TOK_9456 {   get { return RC.GetStr("RES_TOK_9456"); } }
        public static String RES_TOK_9457 {   get { return RC.GetStr("RES_TOK_9457"); } }
        public static String RES_TOK_9458 {   get { return RC.GetStr("RES_TOK_9458"); } }
        public static String RES_TOK_9459 {   get { return RC.GetStr("RES_TOK_9459"); } }
        public static String RES_TOK_946 {   get { return RC.GetStr("RES_TOK_946"); } }
        public static String RES_TOK_9460 {   get { return RC.GetStr("RES_TOK_9460"); } }
        public static String RES_TOK_9461 {   get { return RC.GetStr("RES_TOK_9461"); } }
        public static String RES_TOK_9462 {   get { return RC.GetStr("RES_TOK_9462"); } }
        public static String RES_TOK_9463 {   get { return RC.GetStr("RES_TOK_9463"); } }
        public static String RES_TOK_9464 {   get { return RC.GetStr("RES_TOK_9464"); } }
        public static String RES_TOK_9465 {   get { return RC.GetStr("RES_TOK_9465"); } }
        public static String RES_TOK_9466 {   get { return RC.GetStr("RES_TOK_9466"); } }
        public static String RES_TOK_9467 {   get { return RC.GetStr("RES_TOK_9467"); } }
        public static String RES_TOK_9468 {   get { return RC.GetStr("RES_TOK_9468"); } }
        public static String RES_TOK_9469 {   get { return RC.GetStr("RES_TOK_9469"); } }
        public static String RES_TOK_947 {   get { return RC.GetStr("RES_TOK_947"); } }
        public static String RES_TOK_9470 {   get { return RC.GetStr("RES_TOK_9470"); } }
        public static String RES_TOK_9471 {   get { return RC.GetStr("RES_TOK_9471"); } }
        public static String RES_TOK_9472 {   get { return RC.GetStr("RES_TOK_9472"); } }
        public static String RES_TOK_9473 {   get { return RC.GetStr("RES_TOK_9473"); } }
        public static String RES_TOK_9474 {   get { return RC.GetStr("RES_TOK_9474"); } }
        public static String RES_TOK_9475 {   get { return RC.GetStr("RES_TOK_9475"); } }
        public static String RES_TOK_9476 {   get { return RC.GetStr("RES_TOK_9476"); } }
        public static String RES_TOK_9477 {   get { return RC.GetStr("RES_TOK_9477"); } }
        public static String RES_TOK_9478 {   get { return RC.GetStr("RES_TOK_9478"); } }
        public static String RES_TOK_9479 {   get { return RC.GetStr("RES_TOK_9479"); } }
        public static String RES_TOK_948 {   get { return RC.GetStr("RES_TOK_948"); } }
        public static String RES_TOK_9480 {   get { return RC.GetStr("RES_TOK_9480"); } }
        public static String RES_TOK_9481 {   get { return RC.GetStr("RES_TOK_9481"); } }
        public static String RES_TOK_9482 {   get { return RC.GetStr("RES_TOK_9482"); } }
        public static String RES_TOK_9483 {   get { return RC.GetStr("RES_TOK_9483"); } }
        public static String RES_TOK_9484 {   get { return RC.GetStr("RES_TOK_9484"); } }
        public static String RES_TOK_9485 {   get { return RC.GetStr("RES_TOK_9485"); } }
        public static String RES_TOK_9486 {   get { return RC.GetStr("RES_TOK_9486"); } }
        public static String RES_TOK_9487 {   get { return RC.GetStr("RES_TOK_9487"); } }
        public static String RES_TOK_9488 {   get { return RC.GetStr("RES_TOK_9488"); } }
        public static String RES_TOK_9489 {   get { return RC.GetStr("RES_TOK_9489"); } }
        public static String RES_TOK_949 {   get { return RC.GetStr("RES_TOK_949"); } }
        public static String RES_TOK_9490 {   get { return RC.GetStr("RES_TOK_9490"); } }
        public static String RES_TOK_9491 {   get { return RC.GetStr("RES_TOK_9491"); } }
        public static String RES_TOK_9492 {   get { return RC.GetStr("RES_TOK_9492"); } }
        public static String RES_TOK_9493 {   get { return RC.GetStr("RES_TOK_9493"); } }
        public static String RES_TOK_9494 {   get { return RC.GetStr("RES_TOK_9494"); } }
        public static String RES_TOK_9495 {   get { return RC.GetStr("RES_TOK_9495"); } }
        public static String RES_TOK_9496 {   get { return RC.GetStr("RES_TOK_9496"); } }
        public static String RES_TOK_9497 {   get { return RC.GetStr("RES_TOK_9497"); } }
        public static String RES_TOK_9498 {   get { return RC.GetStr("RES_TOK_9498"); } }
        public static String RES_TOK_9499 {   get { return RC.GetStr("RES_TOK_9499"); } }
        /// <summary>
        /// RES_TOK_95 begins the last block here. It covers 950 to 953, each with its full 0 to 9
        /// four-digit extensions, then 954 with only 9540 to 9545.
        /// </summary>
        public static String RES_TOK_95 {   get { return RC.GetStr("RES_TOK_95"); } }
        public static String RES_TOK_950 {   get { return RC.GetStr("RES_TOK_950"); } }
        /// <summary>
        /// Whatever RC.GetStr returns is passed straight through. These getters add no fallback, so
        /// callers that format or concatenate the result handle any empty or missing value
        /// themselves.
        /// </summary>
        public static String RES_TOK_9500 {   get { return RC.GetStr("RES_TOK_9500"); } }
        public static String RES_TOK_9501 {   get { return RC.GetStr("RES_TOK_9501"); } }
        public static String RES_TOK_9502 {   get { return RC.GetStr("RES_TOK_9502"); } }
        public static String RES_TOK_9503 {   get { return RC.GetStr("RES_TOK_9503"); } }
        public static String RES_TOK_9504 {   get { return RC.GetStr("RES_TOK_9504"); } }
        public static String RES_TOK_9505 {   get { return RC.GetStr("RES_TOK_9505"); } }
        public static String RES_TOK_9506 {   get { return RC.GetStr("RES_TOK_9506"); } }
        public static String RES_TOK_9507 {   get { return RC.GetStr("RES_TOK_9507"); } }
        public static String RES_TOK_9508 {   get { return RC.GetStr("RES_TOK_9508"); } }
        public static String RES_TOK_9509 {   get { return RC.GetStr("RES_TOK_9509"); } }
        public static String RES_TOK_951 {   get { return RC.GetStr("RES_TOK_951"); } }
        public static String RES_TOK_9510 {   get { return RC.GetStr("RES_TOK_9510"); } }
        public static String RES_TOK_9511 {   get { return RC.GetStr("RES_TOK_9511"); } }
        public static String RES_TOK_9512 {   get { return RC.GetStr("RES_TOK_9512"); } }
        public static String RES_TOK_9513 {   get { return RC.GetStr("RES_TOK_9513"); } }
        public static String RES_TOK_9514 {   get { return RC.GetStr("RES_TOK_9514"); } }
        public static String RES_TOK_9515 {   get { return RC.GetStr("RES_TOK_9515"); } }
        public static String RES_TOK_9516 {   get { return RC.GetStr("RES_TOK_9516"); } }
        public static String RES_TOK_9517 {   get { return RC.GetStr("RES_TOK_9517"); } }
        public static String RES_TOK_9518 {   get { return RC.GetStr("RES_TOK_9518"); } }
        public static String RES_TOK_9519 {   get { return RC.GetStr("RES_TOK_9519"); } }
        public static String RES_TOK_952 {   get { return RC.GetStr("RES_TOK_952"); } }
        public static String RES_TOK_9520 {   get { return RC.GetStr("RES_TOK_9520"); } }
        public static String RES_TOK_9521 {   get { return RC.GetStr("RES_TOK_9521"); } }
        public static String RES_TOK_9522 {   get { return RC.GetStr("RES_TOK_9522"); } }
        public static String RES_TOK_9523 {   get { return RC.GetStr("RES_TOK_9523"); } }
        public static String RES_TOK_9524 {   get { return RC.GetStr("RES_TOK_9524"); } }
        public static String RES_TOK_9525 {   get { return RC.GetStr("RES_TOK_9525"); } }
        public static String RES_TOK_9526 {   get { return RC.GetStr("RES_TOK_9526"); } }
        public static String RES_TOK_9527 {   get { return RC.GetStr("RES_TOK_9527"); } }
        public static String RES_TOK_9528 {   get { return RC.GetStr("RES_TOK_9528"); } }
        public static String RES_TOK_9529 {   get { return RC.GetStr("RES_TOK_9529"); } }
        public static String RES_TOK_953 {   get { return RC.GetStr("RES_TOK_953"); } }
        public static String RES_TOK_9530 {   get { return RC.GetStr("RES_TOK_9530"); } }
        public static String RES_TOK_9531 {   get { return RC.GetStr("RES_TOK_9531"); } }
        public static String RES_TOK_9532 {   get { return RC.GetStr("RES_TOK_9532"); } }
        public static String RES_TOK_9533 {   get { return RC.GetStr("RES_TOK_9533"); } }
        public static String RES_TOK_9534 {   get { return RC.GetStr("RES_TOK_9534"); } }
        public static String RES_TOK_9535 {   get { return RC.GetStr("RES_TOK_9535"); } }
        public static String RES_TOK_9536 {   get { return RC.GetStr("RES_TOK_9536"); } }
        public static String RES_TOK_9537 {   get { return RC.GetStr("RES_TOK_9537"); } }
        public static String RES_TOK_9538 {   get { return RC.GetStr("RES_TOK_9538"); } }
        public static String RES_TOK_9539 {   get { return RC.GetStr("RES_TOK_9539"); } }
        /// <summary>
        /// RES_TOK_954 is followed by six names, 9540 to 9545, which are the last properties in
        /// this declaration of RS.
        /// </summary>
        public static String RES_TOK_954 {   get { return RC.GetStr("RES_TOK_954"); } }
        public static String RES_TOK_9540 {   get { return RC.GetStr("RES_TOK_9540"); } }
        public static String RES_TOK_9541 {   get { return RC.GetStr("RES_TOK_9541"); } }
        public static String RES_TOK_9542 {   get { return RC.GetStr("RES_TOK_9542"); } }
        public static String RES_TOK_9543 {   get { return RC.GetStr("RES_TOK_9543"); } }
        public static String RES_TOK_9544 {   get { return RC.GetStr("RES_TOK_9544"); } }
        /// <summary>
        /// A new name such as RES_TOK_9546 belongs after this line. "RES_TOK_9545" and
        /// "RES_TOK_9546" first differ at their final character, and '5' is less than '6'.
        /// </summary>
        public static String RES_TOK_9545 {   get { return RC.GetStr("RES_TOK_9545"); } }
    }
}
