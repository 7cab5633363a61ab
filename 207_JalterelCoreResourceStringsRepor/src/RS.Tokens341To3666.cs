/*
 * Exposes a long run of read-only static string properties whose getters each pass one fixed key
 * to RC.GetStr and return its result unchanged. None of these members keeps a value or shares
 * state with another, so every read makes a fresh call and the caller sees whatever RC.GetStr
 * returns at that moment. The key each getter passes is the exact text of the property's own name.
 * The members are laid out in ordinal string order of those names, not in numeric order. The class
 * is partial, so these members combine at compile time with any other declarations of RS in the
 * same namespace and assembly.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Expression-bodied getter with no backing field: each access runs the call again, and
        /// nothing is stored between reads. The literal must stay identical to the property name,
        /// because callers write the name but only the literal reaches RC.GetStr; editing one
        /// without the other still compiles but sends a different key. Since these are properties
        /// rather than const fields, they cannot appear where C# demands a compile-time constant,
        /// such as attribute arguments, case labels or default parameter values.
        /// </summary>
        public static string RES_TOK_341 => RC.GetStr("RES_TOK_341");
        /// <summary>
        /// Ordinal ordering puts "RES_TOK_3410" straight after "RES_TOK_341": the shorter string is
        /// a prefix of the longer one and a prefix sorts first, so every four-digit key beginning
        /// with 341 follows it before 342 appears.
        /// </summary>
        public static string RES_TOK_3410 => RC.GetStr("RES_TOK_3410");
        public static string RES_TOK_3411 => RC.GetStr("RES_TOK_3411");
        public static string RES_TOK_3412 => RC.GetStr("RES_TOK_3412");
        public static string RES_TOK_3413 => RC.GetStr("RES_TOK_3413");
        public static string RES_TOK_3414 => RC.GetStr("RES_TOK_3414");
        public static string RES_TOK_3415 => RC.GetStr("RES_TOK_3415");
        public static string RES_TOK_3416 => RC.GetStr("RES_TOK_3416");
        public static string RES_TOK_3417 => RC.GetStr("RES_TOK_3417");
        public static string RES_TOK_3418 => RC.GetStr("RES_TOK_3418");
        public static string RES_TOK_3419 => RC.GetStr("RES_TOK_3419");
        /// <summary>
        /// The run moves from "RES_TOK_3419" to "RES_TOK_342" because, after the shared text
        /// "RES_TOK_34", the next characters are '1' and '2' and '1' is lower; the numeric value of
        /// the suffix plays no part in the layout.
        /// </summary>
        public static string RES_TOK_342 => RC.GetStr("RES_TOK_342");
        public static string RES_TOK_3420 => RC.GetStr("RES_TOK_3420");
        public static string RES_TOK_3421 => RC.GetStr("RES_TOK_3421");
        public static string RES_TOK_3422 => RC.GetStr("RES_TOK_3422");
        public static string RES_TOK_3423 => RC.GetStr("RES_TOK_3423");
        public static string RES_TOK_3424 => RC.GetStr("RES_TOK_3424");
        public static string RES_TOK_3425 => RC.GetStr("RES_TOK_3425");
        public static string RES_TOK_3426 => RC.GetStr("RES_TOK_3426");
        public static string RES_TOK_3427 => RC.GetStr("RES_TOK_3427");
        public static string RES_TOK_3428 => RC.GetStr("RES_TOK_3428");
        public static string RES_TOK_3429 => RC.GetStr("RES_TOK_3429");
        /// <summary>
        /// Each property name here can exist only once across all partial declarations of RS, since
        /// C# rejects two members with the same name in one class; a duplicate placed in another
        /// part of RS would be a compile error, not a silent override.
        /// </summary>
        public static string RES_TOK_343 => RC.GetStr("RES_TOK_343");
        public static string RES_TOK_3430 => RC.GetStr("RES_TOK_3430");
        public static string RES_TOK_3431 => RC.GetStr("RES_TOK_3431");
        public static string RES_TOK_3432 => RC.GetStr("RES_TOK_3432");
        public static string RES_TOK_3433 => RC.GetStr("RES_TOK_3433");
        public static string RES_TOK_3434 => RC.GetStr("RES_TOK_3434");
        public static string RES_TOK_3435 => RC.GetStr("RES_TOK_3435");
        public static string RES_TOK_3436 => RC.GetStr("RES_TOK_3436");
        public static string RES_TOK_3437 => RC.GetStr("RES_TOK_3437");
        public static string RES_TOK_3438 => RC.GetStr("RES_TOK_3438");
        public static string RES_TOK_3439 => RC.GetStr("RES_TOK_3439");
        public static string RES_TOK_344 => RC.GetStr("RES_TOK_344");
        public static string RES_TOK_3440 => RC.GetStr("RES_TOK_3440");
        public static string RES_TOK_3441 => RC.GetStr("RES_TOK_3441");
        public static string RES_TOK_3442 => RC.GetStr("RES_TOK_3442");
        public static string RES_TOK_3443 => RC.GetStr("RES_TOK_3443");
        public static string RES_TOK_3444 => RC.GetStr("RES_TOK_3444");
        public static string RES_TOK_3445 => RC.GetStr("RES_TOK_3445");
        public static string RES_TOK_3446 => RC.GetStr("RES_TOK_3446");
        public static string RES_TOK_3447 => RC.GetStr("RES_TOK_3447");
        public static string RES_TOK_3448 => RC.GetStr("RES_TOK_3448");
        public static string RES_TOK_3449 => RC.GetStr("RES_TOK_3449");
        public static string RES_TOK_345 => RC.GetStr("RES_TOK_345");
        public static string RES_TOK_3450 => RC.GetStr("RES_TOK_3450");
        public static string RES_TOK_3451 => RC.GetStr("RES_TOK_3451");
        public static string RES_TOK_3452 => RC.GetStr("RES_TOK_3452");
        public static string RES_TOK_3453 => RC.GetStr("RES_TOK_3453");
        public static string RES_TOK_3454 => RC.GetStr("RES_TOK_3454");
        public static string RES_TOK_3455 => RC.GetStr("RES_TOK_3455");
        public static string RES_TOK_3456 => RC.GetStr("RES_TOK_3456");
        public static string RES_TOK_3457 => RC.GetStr("RES_TOK_3457");
        public static string RES_TOK_3458 => RC.GetStr("RES_TOK_3458");
        public static string RES_TOK_3459 => RC.GetStr("RES_TOK_3459");
        public static string RES_TOK_346 => RC.GetStr("RES_TOK_346");
        public static string RES_TOK_3460 => RC.GetStr("RES_TOK_3460");
        public static string RES_TOK_3461 => RC.GetStr("RES_TOK_3461");
        public static string RES_TOK_3462 => RC.GetStr("RES_TOK_3462");
        public static string RES_TOK_3463 => RC.GetStr("RES_TOK_3463");
        public static string RES_TOK_3464 => RC.GetStr("RES_TOK_3464");
        public static string RES_TOK_3465 => RC.GetStr("RES_TOK_3465");
        public static string RES_TOK_3466 => RC.GetStr("RES_TOK_3466");
        public static string RES_TOK_3467 => RC.GetStr("RES_TOK_3467");
        public static string RES_TOK_3468 => RC.GetStr("RES_TOK_3468");
        public static string RES_TOK_3469 => RC.GetStr("RES_TOK_3469");
        public static string RES_TOK_347 => RC.GetStr("RES_TOK_347");
        public static string RES_TOK_3470 => RC.GetStr("RES_TOK_3470");
        public static string RES_TOK_3471 => RC.GetStr("RES_TOK_3471");
        public static string RES_TOK_3472 => RC.GetStr("RES_TOK_3472");
        public static string RES_TOK_3473 => RC.GetStr("RES_TOK_3473");
        public static string RES_TOK_3474 => RC.GetStr("RES_TOK_3474");
        public static string RES_TOK_3475 => RC.GetStr("RES_TOK_3475");
        public static string RES_TOK_3476 => RC.GetStr("RES_TOK_3476");
        public static string RES_TOK_3477 => RC.GetStr("RES_TOK_3477");
        public static string RES_TOK_3478 => RC.GetStr("RES_TOK_3478");
        public static string RES_TOK_3479 => RC.GetStr("RES_TOK_3479");
        public static string RES_TOK_348 => RC.GetStr("RES_TOK_348");
        public static string RES_TOK_3480 => RC.GetStr("RES_TOK_3480");
        public static string RES_TOK_3481 => RC.GetStr("RES_TOK_3481");
        public static string RES_TOK_3482 => RC.GetStr("RES_TOK_3482");
        public static string RES_TOK_3483 => RC.GetStr("RES_TOK_3483");
        public static string RES_TOK_3484 => RC.GetStr("RES_TOK_3484");
        public static string RES_TOK_3485 => RC.GetStr("RES_TOK_3485");
        public static string RES_TOK_3486 => RC.GetStr("RES_TOK_3486");
        public static string RES_TOK_3487 => RC.GetStr("RES_TOK_3487");
        public static string RES_TOK_3488 => RC.GetStr("RES_TOK_3488");
        public static string RES_TOK_3489 => RC.GetStr("RES_TOK_3489");
        public static string RES_TOK_349 => RC.GetStr("RES_TOK_349");
        public static string RES_TOK_3490 => RC.GetStr("RES_TOK_3490");
        public static string RES_TOK_3491 => RC.GetStr("RES_TOK_3491");
        public static string RES_TOK_3492 => RC.GetStr("RES_TOK_3492");
        public static string RES_TOK_3493 => RC.GetStr("RES_TOK_3493");
        public static string RES_TOK_3494 => RC.GetStr("RES_TOK_3494");
        public static string RES_TOK_3495 => RC.GetStr("RES_TOK_3495");
        public static string RES_TOK_3496 => RC.GetStr("RES_TOK_3496");
        public static string RES_TOK_3497 => RC.GetStr("RES_TOK_3497");
        public static string RES_TOK_3498 => RC.GetStr("RES_TOK_3498");
        public static string RES_TOK_3499 => RC.GetStr("RES_TOK_3499");
        /// <summary>
        /// The two-digit "RES_TOK_35" lands between "RES_TOK_3499" and "RES_TOK_350". Against
        /// "RES_TOK_3499", its second digit '5' is greater than '4', so it follows. It is a prefix
        /// of "RES_TOK_350", so it precedes that key. Its getter works exactly like the longer
        /// ones.
        /// </summary>
        public static string RES_TOK_35 => RC.GetStr("RES_TOK_35");
        /// <summary>
        /// After the three-digit "RES_TOK_350" come the four-digit keys starting with 350, then
        /// "RES_TOK_351", by the same prefix-first rule traced above for 341 and 3410.
        /// </summary>
        public static string RES_TOK_350 => RC.GetStr("RES_TOK_350");
        public static string RES_TOK_3500 => RC.GetStr("RES_TOK_3500");
        public static string RES_TOK_3501 => RC.GetStr("RES_TOK_3501");
        public static string RES_TOK_3502 => RC.GetStr("RES_TOK_3502");
        public static string RES_TOK_3503 => RC.GetStr("RES_TOK_3503");
        public static string RES_TOK_3504 => RC.GetStr("RES_TOK_3504");
        public static string RES_TOK_3505 => RC.GetStr("RES_TOK_3505");
        public static string RES_TOK_3506 => RC.GetStr("RES_TOK_3506");
        public static string RES_TOK_3507 => RC.GetStr("RES_TOK_3507");
        public static string RES_TOK_3508 => RC.GetStr("RES_TOK_3508");
        public static string RES_TOK_3509 => RC.GetStr("RES_TOK_3509");
        public static string RES_TOK_351 => RC.GetStr("RES_TOK_351");
        public static string RES_TOK_3510 => RC.GetStr("RES_TOK_3510");
        public static string RES_TOK_3512 => RC.GetStr("RES_TOK_3512");
        public static string RES_TOK_3513 => RC.GetStr("RES_TOK_3513");
        public static string RES_TOK_3514 => RC.GetStr("RES_TOK_3514");
        public static string RES_TOK_3515 => RC.GetStr("RES_TOK_3515");
        public static string RES_TOK_3516 => RC.GetStr("RES_TOK_3516");
        public static string RES_TOK_3517 => RC.GetStr("RES_TOK_3517");
        public static string RES_TOK_3518 => RC.GetStr("RES_TOK_3518");
        public static string RES_TOK_3519 => RC.GetStr("RES_TOK_3519");
        public static string RES_TOK_352 => RC.GetStr("RES_TOK_352");
        public static string RES_TOK_3520 => RC.GetStr("RES_TOK_3520");
        public static string RES_TOK_3521 => RC.GetStr("RES_TOK_3521");
        public static string RES_TOK_3522 => RC.GetStr("RES_TOK_3522");
        public static string RES_TOK_3523 => RC.GetStr("RES_TOK_3523");
        public static string RES_TOK_3524 => RC.GetStr("RES_TOK_3524");
        public static string RES_TOK_3525 => RC.GetStr("RES_TOK_3525");
        public static string RES_TOK_3526 => RC.GetStr("RES_TOK_3526");
        public static string RES_TOK_3527 => RC.GetStr("RES_TOK_3527");
        public static string RES_TOK_3528 => RC.GetStr("RES_TOK_3528");
        public static string RES_TOK_3529 => RC.GetStr("RES_TOK_3529");
        public static string RES_TOK_353 => RC.GetStr("RES_TOK_353");
        public static string RES_TOK_3530 => RC.GetStr("RES_TOK_3530");
        public static string RES_TOK_3531 => RC.GetStr("RES_TOK_3531");
        public static string RES_TOK_3532 => RC.GetStr("RES_TOK_3532");
        public static string RES_TOK_3533 => RC.GetStr("RES_TOK_3533");
        public static string RES_TOK_3534 => RC.GetStr("RES_TOK_3534");
        public static string RES_TOK_3535 => RC.GetStr("RES_TOK_3535");
        public static string RES_TOK_3536 => RC.GetStr("RES_TOK_3536");
        public static string RES_TOK_3537 => RC.GetStr("RES_TOK_3537");
        public static string RES_TOK_3538 => RC.GetStr("RES_TOK_3538");
        public static string RES_TOK_3539 => RC.GetStr("RES_TOK_3539");
        public static string RES_TOK_354 => RC.GetStr("RES_TOK_354");
        public static string RES_TOK_3540 => RC.GetStr("RES_TOK_3540");
        public static string RES_TOK_3541 => RC.GetStr("RES_TOK_3541");
        public static string RES_TOK_3542 => RC.GetStr("RES_TOK_3542");
        public static string RES_TOK_3543 => RC.GetStr("RES_TOK_3543");
        public static string RES_TOK_3544 => RC.GetStr("RES_TOK_3544");
        public static string RES_TOK_3545 => RC.GetStr("RES_TOK_3545");
        public static string RES_TOK_3546 => RC.GetStr("RES_TOK_3546");
        public static string RES_TOK_3547 => RC.GetStr("RES_TOK_3547");
        public static string RES_TOK_3548 => RC.GetStr("RES_TOK_3548");
        public static string RES_TOK_3549 => RC.GetStr("RES_TOK_3549");
        public static string RES_TOK_355 => RC.GetStr("RES_TOK_355");
        public static string RES_TOK_3550 => RC.GetStr("RES_TOK_3550");
        public static string RES_TOK_3551 => RC.GetStr("RES_TOK_3551");
        public static string RES_TOK_3552 => RC.GetStr("RES_TOK_3552");
        public static string RES_TOK_3554 => RC.GetStr("RES_TOK_3554");
        public static string RES_TOK_3555 => RC.GetStr("RES_TOK_3555");
        public static string RES_TOK_3556 => RC.GetStr("RES_TOK_3556");
        public static string RES_TOK_3557 => RC.GetStr("RES_TOK_3557");
        public static string RES_TOK_3558 => RC.GetStr("RES_TOK_3558");
        public static string RES_TOK_3559 => RC.GetStr("RES_TOK_3559");
        public static string RES_TOK_356 => RC.GetStr("RES_TOK_356");
        public static string RES_TOK_3560 => RC.GetStr("RES_TOK_3560");
        public static string RES_TOK_3561 => RC.GetStr("RES_TOK_3561");
        public static string RES_TOK_3562 => RC.GetStr("RES_TOK_3562");
        public static string RES_TOK_3563 => RC.GetStr("RES_TOK_3563");
        public static string RES_TOK_3564 => RC.GetStr("RES_TOK_3564");
        public static string RES_TOK_3565 => RC.GetStr("RES_TOK_3565");
        public static string RES_TOK_3566 => RC.GetStr("RES_TOK_3566");
        public static string RES_TOK_3567 => RC.GetStr("RES_TOK_3567");
        public static string RES_TOK_3568 => RC.GetStr("RES_TOK_3568");
        public static string RES_TOK_3569 => RC.GetStr("RES_TOK_3569");
        public static string RES_TOK_357 => RC.GetStr("RES_TOK_357");
        public static string RES_TOK_3570 => RC.GetStr("RES_TOK_3570");
        public static string RES_TOK_3571 => RC.GetStr("RES_TOK_3571");
        public static string RES_TOK_3572 => RC.GetStr("RES_TOK_3572");
        public static string RES_TOK_3573 => RC.GetStr("RES_TOK_3573");
        public static string RES_TOK_3574 => RC.GetStr("RES_TOK_3574");
        public static string RES_TOK_3575 => RC.GetStr("RES_TOK_3575");
        public static string RES_TOK_3576 => RC.GetStr("RES_TOK_3576");
        public static string RES_TOK_3577 => RC.GetStr("RES_TOK_3577");
        public static string RES_TOK_3578 => RC.GetStr("RES_TOK_3578");
        public static string RES_TOK_3579 => RC.GetStr("RES_TOK_3579");
        public static string RES_TOK_358 => RC.GetStr("RES_TOK_358");
        public static string RES_TOK_3580 => RC.GetStr("RES_TOK_3580");
        public static string RES_TOK_3581 => RC.GetStr("RES_TOK_3581");
        public static string RES_TOK_3582 => RC.GetStr("RES_TOK_3582");
        public static string RES_TOK_3583 => RC.GetStr("RES_TOK_3583");
        public static string RES_TOK_3584 => RC.GetStr("RES_TOK_3584");
        public static string RES_TOK_3585 => RC.GetStr("RES_TOK_3585");
        public static string RES_TOK_3586 => RC.GetStr("RES_TOK_3586");
        public static string RES_TOK_3587 => RC.GetStr("RES_TOK_3587");
        public static string RES_TOK_3588 => RC.GetStr("RES_TOK_3588");
        public static string RES_TOK_3589 => RC.GetStr("RES_TOK_3589");
        public static string RES_TOK_359 => RC.GetStr("RES_TOK_359");
        public static string RES_TOK_3590 => RC.GetStr("RES_TOK_3590");
        public static string RES_TOK_3591 => RC.GetStr("RES_TOK_3591");
        public static string RES_TOK_3592 => RC.GetStr("RES_TOK_3592");
        public static string RES_TOK_3593 => RC.GetStr("RES_TOK_3593");
        public static string RES_TOK_3594 => RC.GetStr("RES_TOK_3594");
        public static string RES_TOK_3595 => RC.GetStr("RES_TOK_3595");
        public static string RES_TOK_3596 => RC.GetStr("RES_TOK_3596");
        public static string RES_TOK_3597 => RC.GetStr("RES_TOK_3597");
        public static string RES_TOK_3598 => RC.GetStr("RES_TOK_3598");
        public static string RES_TOK_3599 => RC.GetStr("RES_TOK_3599");
        /// <summary>
        /// Same placement rule as for "RES_TOK_35": "RES_TOK_36" follows "RES_TOK_3599" because its
        /// second digit '6' is greater than '5', and it precedes "RES_TOK_360" as that key's
        /// prefix.
        /// </summary>
        public static string RES_TOK_36 => RC.GetStr("RES_TOK_36");
        public static string RES_TOK_360 => RC.GetStr("RES_TOK_360");
        public static string RES_TOK_3600 => RC.GetStr("RES_TOK_3600");
        public static string RES_TOK_3601 => RC.GetStr("RES_TOK_3601");
        public static string RES_TOK_3602 => RC.GetStr("RES_TOK_3602");
        public static string RES_TOK_3603 => RC.GetStr("RES_TOK_3603");
        public static string RES_TOK_3604 => RC.GetStr("RES_TOK_3604");
        public static string RES_TOK_3605 => RC.GetStr("RES_TOK_3605");
        public static string RES_TOK_3606 => RC.GetStr("RES_TOK_3606");
        public static string RES_TOK_3607 => RC.GetStr("RES_TOK_3607");
        public static string RES_TOK_3608 => RC.GetStr("RES_TOK_3608");
        public static string RES_TOK_3609 => RC.GetStr("RES_TOK_3609");
        public static string RES_TOK_361 => RC.GetStr("RES_TOK_361");
        public static string RES_TOK_3610 => RC.GetStr("RES_TOK_3610");
        public static string RES_TOK_3611 => RC.GetStr("RES_TOK_3611");
        public static string RES_TOK_3612 => RC.GetStr("RES_TOK_3612");
        public static string RES_TOK_3613 => RC.GetStr("RES_TOK_3613");
        public static string RES_TOK_3614 => RC.GetStr("RES_TOK_3614");
        public static string RES_TOK_3615 => RC.GetStr("RES_TOK_3615");
        public static string RES_TOK_3616 => RC.GetStr("RES_TOK_3616");
        public static string RES_TOK_3617 => RC.GetStr("RES_TOK_3617");
        public static string RES_TOK_3618 => RC.GetStr("RES_TOK_3618");
        public static string RES_TOK_3619 => RC.GetStr("RES_TOK_3619");
        public static string RES_TOK_362 => RC.GetStr("RES_TOK_362");
        public static string RES_TOK_3620 => RC.GetStr("RES_TOK_3620");
        public static string RES_TOK_3621 => RC.GetStr("RES_TOK_3621");
        public static string RES_TOK_3622 => RC.GetStr("RES_TOK_3622");
        public static string RES_TOK_3623 => RC.GetStr("RES_TOK_3623");
        public static string RES_TOK_3624 => RC.GetStr("RES_TOK_3624");
        public static string RES_TOK_3625 => RC.GetStr("RES_TOK_3625");
        public static string RES_TOK_3626 => RC.GetStr("RES_TOK_3626");
        public static string RES_TOK_3627 => RC.GetStr("RES_TOK_3627");
        public static string RES_TOK_3628 => RC.GetStr("RES_TOK_3628");
        public static string RES_TOK_3629 => RC.GetStr("RES_TOK_3629");
        public static string RES_TOK_363 => RC.GetStr("RES_TOK_363");
        public static string RES_TOK_3630 => RC.GetStr("RES_TOK_3630");
        public static string RES_TOK_3631 => RC.GetStr("RES_TOK_3631");
        public static string RES_TOK_3632 => RC.GetStr("RES_TOK_3632");
        public static string RES_TOK_3633 => RC.GetStr("RES_TOK_3633");
        public static string RES_TOK_3634 => RC.GetStr("RES_TOK_3634");
        public static string RES_TOK_3635 => RC.GetStr("RES_TOK_3635");
        public static string RES_TOK_3636 => RC.GetStr("RES_TOK_3636");
        public static string RES_TOK_3637 => RC.GetStr("RES_TOK_3637");
        public static string RES_TOK_3638 => RC.GetStr("RES_TOK_3638");
        public static string RES_TOK_3639 => RC.GetStr("RES_TOK_3639");
        public static string RES_TOK_364 => RC.GetStr("RES_TOK_364");
        public static string RES_TOK_3640 => RC.GetStr("RES_TOK_3640");
        public static string RES_TOK_3641 => RC.GetStr("RES_TOK_3641");
        public static string RES_TOK_3642 => RC.GetStr("RES_TOK_3642");
        public static string RES_TOK_3643 => RC.GetStr("RES_TOK_3643");
        public static string RES_TOK_3644 => RC.GetStr("RES_TOK_3644");
        public static string RES_TOK_3645 => RC.GetStr("RES_TOK_3645");
        public static string RES_TOK_3646 => RC.GetStr("RES_TOK_3646");
        public static string RES_TOK_3647 => RC.GetStr("RES_TOK_3647");
        public static string RES_TOK_3648 => RC.GetStr("RES_TOK_3648");
        public static string RES_TOK_3649 => RC.GetStr("RES_TOK_3649");
        public static string RES_TOK_365 => RC.GetStr("RES_TOK_365");
        public static string RES_TOK_3650 => RC.GetStr("RES_TOK_3650");
        public static string RES_TOK_3651 => RC.GetStr("RES_TOK_3651");
        public static string RES_TOK_3652 => RC.GetStr("RES_TOK_3652");
        public static string RES_TOK_3653 => RC.GetStr("RES_TOK_3653");
        public static string RES_TOK_3654 => RC.GetStr("RES_TOK_3654");
        public static string RES_TOK_3655 => RC.GetStr("RES_TOK_3655");
        public static string RES_TOK_3656 => RC.GetStr("RES_TOK_3656");
        public static string RES_TOK_3657 => RC.GetStr("RES_TOK_3657");
        public static string RES_TOK_3658 => RC.GetStr("RES_TOK_3658");
        public static string RES_TOK_3659 => RC.GetStr("RES_TOK_3659");
        /// <summary>
        /// The last three-digit key, "RES_TOK_366", heads the final group, and the four-digit keys
        /// 3660 through 3666 after it close the listing. By the same character comparison, a name
        /// such as "RES_TOK_37" would sort after every name in this listing, since '7' exceeds '6'
        /// in the second digit.
        /// </summary>
        public static string RES_TOK_366 => RC.GetStr("RES_TOK_366");
        public static string RES_TOK_3660 => RC.GetStr("RES_TOK_3660");
        public static string RES_TOK_3661 => RC.GetStr("RES_TOK_3661");
        public static string RES_TOK_3662 => RC.GetStr("RES_TOK_3662");
        public static string RES_TOK_3663 => RC.GetStr("RES_TOK_3663");
        public static string RES_TOK_3664 => RC.GetStr("RES_TOK_3664");
        public static string RES_TOK_3665 => RC.GetStr("RES_TOK_3665");
        /// <summary>
        /// Declaration order of properties has no effect on how C# binds or runs them, so the
        /// ordinal layout only aids reading and searching. Each getter, this final one included, is
        /// independent of its neighbours and of the order in which callers read them.
        /// </summary>
        public static string RES_TOK_3666 => RC.GetStr("RES_TOK_3666");
    }
}
