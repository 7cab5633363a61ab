/*
 * Exposes a run of static string properties, each of which passes its own name, written out as a
 * string literal, to RC.GetStr and returns whatever that call gives back. The class holds no
 * fields, so nothing is stored: every read makes a fresh call, and two reads of one property
 * differ only if RC.GetStr returns different results. The properties are independent of one
 * another, need no particular call order, and share only their use of RC.GetStr. Members are
 * arranged by ordinal comparison of their names, not by numeric value, so short numbers appear
 * among the four-digit ones.
 */
namespace Core.Rpt.Res
{
	public static partial class RS
	{
		/// <summary>
		/// Every member below has this shape: a getter whose single statement hands a literal key
		/// to RC.GetStr. The literal is a separate string from the property identifier. Renaming
		/// the property leaves the key unchanged, and a typo in the literal still compiles, so keep
		/// the two identical when adding or editing an entry. Every property here carries the
		/// Core.Sys.NotNull attribute, and a new entry should copy it in the same form.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_3394 { get { return RC.GetStr("RES_TOK_3394"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3395 { get { return RC.GetStr("RES_TOK_3395"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3396 { get { return RC.GetStr("RES_TOK_3396"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3397 { get { return RC.GetStr("RES_TOK_3397"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3398 { get { return RC.GetStr("RES_TOK_3398"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3399 { get { return RC.GetStr("RES_TOK_3399"); } }
		/// <summary>
		/// RES_TOK_34 follows RES_TOK_3399 because names are compared character by character. The
		/// first eight characters, RES_TOK_, match, as does the next '3'. At the tenth character,
		/// '3' in 3399 comes before '4' in 34, so 3399 sorts first. RES_TOK_34 is then a prefix of
		/// RES_TOK_340, and a shorter prefix sorts ahead of any longer name, which gives the order
		/// 3399, 34, 340, 3400.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_34 { get { return RC.GetStr("RES_TOK_34"); } }
		/// <summary>
		/// RES_TOK_340 precedes RES_TOK_3400 because it is a prefix of that name. It follows
		/// RES_TOK_34 for the same reason.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_340 { get { return RC.GetStr("RES_TOK_340"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3400 { get { return RC.GetStr("RES_TOK_3400"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3402 { get { return RC.GetStr("RES_TOK_3402"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3403 { get { return RC.GetStr("RES_TOK_3403"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3404 { get { return RC.GetStr("RES_TOK_3404"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3406 { get { return RC.GetStr("RES_TOK_3406"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3407 { get { return RC.GetStr("RES_TOK_3407"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3408 { get { return RC.GetStr("RES_TOK_3408"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3409 { get { return RC.GetStr("RES_TOK_3409"); } }
		/// <summary>
		/// RES_TOK_341 follows RES_TOK_3409 because, after the shared "34", the eleventh character
		/// is '1' against '0'. It precedes RES_TOK_3410 because it is a prefix of that name. The
		/// same rule places each of 342 through 349 just before its four-digit neighbour that
		/// begins with the same three digits.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_341 { get { return RC.GetStr("RES_TOK_341"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3410 { get { return RC.GetStr("RES_TOK_3410"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3411 { get { return RC.GetStr("RES_TOK_3411"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3412 { get { return RC.GetStr("RES_TOK_3412"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3413 { get { return RC.GetStr("RES_TOK_3413"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3414 { get { return RC.GetStr("RES_TOK_3414"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3415 { get { return RC.GetStr("RES_TOK_3415"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3416 { get { return RC.GetStr("RES_TOK_3416"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3417 { get { return RC.GetStr("RES_TOK_3417"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3418 { get { return RC.GetStr("RES_TOK_3418"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3419 { get { return RC.GetStr("RES_TOK_3419"); } }
		[Core.Sys.NotNull] public static string RES_TOK_342 { get { return RC.GetStr("RES_TOK_342"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3420 { get { return RC.GetStr("RES_TOK_3420"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3421 { get { return RC.GetStr("RES_TOK_3421"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3422 { get { return RC.GetStr("RES_TOK_3422"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3423 { get { return RC.GetStr("RES_TOK_3423"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3424 { get { return RC.GetStr("RES_TOK_3424"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3425 { get { return RC.GetStr("RES_TOK_3425"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3426 { get { return RC.GetStr("RES_TOK_3426"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3427 { get { return RC.GetStr("RES_TOK_3427"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3428 { get { return RC.GetStr("RES_TOK_3428"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3429 { get { return RC.GetStr("RES_TOK_3429"); } }
		[Core.Sys.NotNull] public static string RES_TOK_343 { get { return RC.GetStr("RES_TOK_343"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3430 { get { return RC.GetStr("RES_TOK_3430"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3431 { get { return RC.GetStr("RES_TOK_3431"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3432 { get { return RC.GetStr("RES_TOK_3432"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3433 { get { return RC.GetStr("RES_TOK_3433"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3434 { get { return RC.GetStr("RES_TOK_3434"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3435 { get { return RC.GetStr("RES_TOK_3435"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3436 { get { return RC.GetStr("RES_TOK_3436"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3437 { get { return RC.GetStr("RES_TOK_3437"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3438 { get { return RC.GetStr("RES_TOK_3438"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3439 { get { return RC.GetStr("RES_TOK_3439"); } }
		[Core.Sys.NotNull] public static string RES_TOK_344 { get { return RC.GetStr("RES_TOK_344"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3440 { get { return RC.GetStr("RES_TOK_3440"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3441 { get { return RC.GetStr("RES_TOK_3441"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3442 { get { return RC.GetStr("RES_TOK_3442"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3443 { get { return RC.GetStr("RES_TOK_3443"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3444 { get { return RC.GetStr("RES_TOK_3444"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3445 { get { return RC.GetStr("RES_TOK_3445"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3446 { get { return RC.GetStr("RES_TOK_3446"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3447 { get { return RC.GetStr("RES_TOK_3447"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3448 { get { return RC.GetStr("RES_TOK_3448"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3449 { get { return RC.GetStr("RES_TOK_3449"); } }
		[Core.Sys.NotNull] public static string RES_TOK_345 { get { return RC.GetStr("RES_TOK_345"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3450 { get { return RC.GetStr("RES_TOK_3450"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3451 { get { return RC.GetStr("RES_TOK_3451"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3452 { get { return RC.GetStr("RES_TOK_3452"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3453 { get { return RC.GetStr("RES_TOK_3453"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3454 { get { return RC.GetStr("RES_TOK_3454"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3455 { get { return RC.GetStr("RES_TOK_3455"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3456 { get { return RC.GetStr("RES_TOK_3456"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3457 { get { return RC.GetStr("RES_TOK_3457"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3458 { get { return RC.GetStr("RES_TOK_3458"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3459 { get { return RC.GetStr("RES_TOK_3459"); } }
		[Core.Sys.NotNull] public static string RES_TOK_346 { get { return RC.GetStr("RES_TOK_346"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3460 { get { return RC.GetStr("RES_TOK_3460"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3461 { get { return RC.GetStr("RES_TOK_3461"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3462 { get { return RC.GetStr("RES_TOK_3462"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3463 { get { return RC.GetStr("RES_TOK_3463"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3464 { get { return RC.GetStr("RES_TOK_3464"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3465 { get { return RC.GetStr("RES_TOK_3465"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3466 { get { return RC.GetStr("RES_TOK_3466"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3467 { get { return RC.GetStr("RES_TOK_3467"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3468 { get { return RC.GetStr("RES_TOK_3468"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3469 { get { return RC.GetStr("RES_TOK_3469"); } }
		[Core.Sys.NotNull] public static string RES_TOK_347 { get { return RC.GetStr("RES_TOK_347"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3470 { get { return RC.GetStr("RES_TOK_3470"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3471 { get { return RC.GetStr("RES_TOK_3471"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3472 { get { return RC.GetStr("RES_TOK_3472"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3473 { get { return RC.GetStr("RES_TOK_3473"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3474 { get { return RC.GetStr("RES_TOK_3474"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3475 { get { return RC.GetStr("RES_TOK_3475"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3476 { get { return RC.GetStr("RES_TOK_3476"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3477 { get { return RC.GetStr("RES_TOK_3477"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3478 { get { return RC.GetStr("RES_TOK_3478"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3479 { get { return RC.GetStr("RES_TOK_3479"); } }
		[Core.Sys.NotNull] public static string RES_TOK_348 { get { return RC.GetStr("RES_TOK_348"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3480 { get { return RC.GetStr("RES_TOK_3480"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3481 { get { return RC.GetStr("RES_TOK_3481"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3482 { get { return RC.GetStr("RES_TOK_3482"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3483 { get { return RC.GetStr("RES_TOK_3483"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3484 { get { return RC.GetStr("RES_TOK_3484"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3485 { get { return RC.GetStr("RES_TOK_3485"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3486 { get { return RC.GetStr("RES_TOK_3486"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3487 { get { return RC.GetStr("RES_TOK_3487"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3488 { get { return RC.GetStr("RES_TOK_3488"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3489 { get { return RC.GetStr("RES_TOK_3489"); } }
		[Core.Sys.NotNull] public static string RES_TOK_349 { get { return RC.GetStr("RES_TOK_349"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3490 { get { return RC.GetStr("RES_TOK_3490"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3491 { get { return RC.GetStr("RES_TOK_3491"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3492 { get { return RC.GetStr("RES_TOK_3492"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3493 { get { return RC.GetStr("RES_TOK_3493"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3494 { get { return RC.GetStr("RES_TOK_3494"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3495 { get { return RC.GetStr("RES_TOK_3495"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3496 { get { return RC.GetStr("RES_TOK_3496"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3497 { get { return RC.GetStr("RES_TOK_3497"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3498 { get { return RC.GetStr("RES_TOK_3498"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3499 { get { return RC.GetStr("RES_TOK_3499"); } }
		/// <summary>
		/// RES_TOK_35 follows RES_TOK_3499 because the tenth character is '5' against '4'. It
		/// precedes RES_TOK_350 because it is a prefix of that name. Keep this rule in mind when
		/// inserting a key, so that lookups by eye in this list stay reliable.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_35 { get { return RC.GetStr("RES_TOK_35"); } }
		[Core.Sys.NotNull] public static string RES_TOK_350 { get { return RC.GetStr("RES_TOK_350"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3500 { get { return RC.GetStr("RES_TOK_3500"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3501 { get { return RC.GetStr("RES_TOK_3501"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3502 { get { return RC.GetStr("RES_TOK_3502"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3503 { get { return RC.GetStr("RES_TOK_3503"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3504 { get { return RC.GetStr("RES_TOK_3504"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3505 { get { return RC.GetStr("RES_TOK_3505"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3506 { get { return RC.GetStr("RES_TOK_3506"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3507 { get { return RC.GetStr("RES_TOK_3507"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3508 { get { return RC.GetStr("RES_TOK_3508"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3509 { get { return RC.GetStr("RES_TOK_3509"); } }
		[Core.Sys.NotNull] public static string RES_TOK_351 { get { return RC.GetStr("RES_TOK_351"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3510 { get { return RC.GetStr("RES_TOK_3510"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3512 { get { return RC.GetStr("RES_TOK_3512"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3513 { get { return RC.GetStr("RES_TOK_3513"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3514 { get { return RC.GetStr("RES_TOK_3514"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3515 { get { return RC.GetStr("RES_TOK_3515"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3516 { get { return RC.GetStr("RES_TOK_3516"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3517 { get { return RC.GetStr("RES_TOK_3517"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3518 { get { return RC.GetStr("RES_TOK_3518"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3519 { get { return RC.GetStr("RES_TOK_3519"); } }
		[Core.Sys.NotNull] public static string RES_TOK_352 { get { return RC.GetStr("RES_TOK_352"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3520 { get { return RC.GetStr("RES_TOK_3520"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3521 { get { return RC.GetStr("RES_TOK_3521"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3522 { get { return RC.GetStr("RES_TOK_3522"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3523 { get { return RC.GetStr("RES_TOK_3523"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3524 { get { return RC.GetStr("RES_TOK_3524"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3525 { get { return RC.GetStr("RES_TOK_3525"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3526 { get { return RC.GetStr("RES_TOK_3526"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3527 { get { return RC.GetStr("RES_TOK_3527"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3528 { get { return RC.GetStr("RES_TOK_3528"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3529 { get { return RC.GetStr("RES_TOK_3529"); } }
		[Core.Sys.NotNull] public static string RES_TOK_353 { get { return RC.GetStr("RES_TOK_353"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3530 { get { return RC.GetStr("RES_TOK_3530"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3531 { get { return RC.GetStr("RES_TOK_3531"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3532 { get { return RC.GetStr("RES_TOK_3532"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3533 { get { return RC.GetStr("RES_TOK_3533"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3534 { get { return RC.GetStr("RES_TOK_3534"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3535 { get { return RC.GetStr("RES_TOK_3535"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3536 { get { return RC.GetStr("RES_TOK_3536"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3537 { get { return RC.GetStr("RES_TOK_3537"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3538 { get { return RC.GetStr("RES_TOK_3538"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3539 { get { return RC.GetStr("RES_TOK_3539"); } }
		[Core.Sys.NotNull] public static string RES_TOK_354 { get { return RC.GetStr("RES_TOK_354"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3540 { get { return RC.GetStr("RES_TOK_3540"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3541 { get { return RC.GetStr("RES_TOK_3541"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3542 { get { return RC.GetStr("RES_TOK_3542"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3543 { get { return RC.GetStr("RES_TOK_3543"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3544 { get { return RC.GetStr("RES_TOK_3544"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3545 { get { return RC.GetStr("RES_TOK_3545"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3546 { get { return RC.GetStr("RES_TOK_3546"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3547 { get { return RC.GetStr("RES_TOK_3547"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3548 { get { return RC.GetStr("RES_TOK_3548"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3549 { get { return RC.GetStr("RES_TOK_3549"); } }
		[Core.Sys.NotNull] public static string RES_TOK_355 { get { return RC.GetStr("RES_TOK_355"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3550 { get { return RC.GetStr("RES_TOK_3550"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3551 { get { return RC.GetStr("RES_TOK_3551"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3552 { get { return RC.GetStr("RES_TOK_3552"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3554 { get { return RC.GetStr("RES_TOK_3554"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3555 { get { return RC.GetStr("RES_TOK_3555"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3556 { get { return RC.GetStr("RES_TOK_3556"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3557 { get { return RC.GetStr("RES_TOK_3557"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3558 { get { return RC.GetStr("RES_TOK_3558"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3559 { get { return RC.GetStr("RES_TOK_3559"); } }
		[Core.Sys.NotNull] public static string RES_TOK_356 { get { return RC.GetStr("RES_TOK_356"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3560 { get { return RC.GetStr("RES_TOK_3560"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3561 { get { return RC.GetStr("RES_TOK_3561"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3562 { get { return RC.GetStr("RES_TOK_3562"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3563 { get { return RC.GetStr("RES_TOK_3563"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3564 { get { return RC.GetStr("RES_TOK_3564"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3565 { get { return RC.GetStr("RES_TOK_3565"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3566 { get { return RC.GetStr("RES_TOK_3566"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3567 { get { return RC.GetStr("RES_TOK_3567"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3568 { get { return RC.GetStr("RES_TOK_3568"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3569 { get { return RC.GetStr("RES_TOK_3569"); } }
		[Core.Sys.NotNull] public static string RES_TOK_357 { get { return RC.GetStr("RES_TOK_357"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3570 { get { return RC.GetStr("RES_TOK_3570"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3571 { get { return RC.GetStr("RES_TOK_3571"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3572 { get { return RC.GetStr("RES_TOK_3572"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3573 { get { return RC.GetStr("RES_TOK_3573"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3574 { get { return RC.GetStr("RES_TOK_3574"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3575 { get { return RC.GetStr("RES_TOK_3575"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3576 { get { return RC.GetStr("RES_TOK_3576"); } }
		[Core.Sys.NotNull] public static string RES_TOK_3577 { get { return RC.GetStr("RES_TOK_3577"); } }
		/// <summary>
		/// Under the same ordinal rule, a key such as RES_TOK_358 would sort after this line, since
		/// its eleventh character '8' is greater than the '7' in 3578. RES_TOK_3579 would also come
		/// after this line, because RES_TOK_3578 is a shorter prefix-equal name up to the final
		/// differing digit, where '8' is less than '9'.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_3578 { get { return RC.GetStr("RES_TOK_3578"); } }
	}
}
