/*
 * Exposes 283 static string properties on RS, each of which hands one fixed key to RC.GetStr and
 * returns that call's result to the caller. No property stores anything, so the key literals are
 * the only data here, and control passes straight through to RC.GetStr on every read. The keys
 * cover RES_TOK_4433 to RES_TOK_4688. The shorter RES_TOK_444 to RES_TOK_468, RES_TOK_45 and
 * RES_TOK_46 also land here, because the members are ordered by comparing names character by
 * character rather than by numeric value. The properties do not read or call one another, so any
 * of them can be read first.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Every property below has this same shape. It is an expression-bodied getter, so
        /// RC.GetStr runs again on each read and RS keeps no copy between reads. Because it is a
        /// property rather than a const, callers reach the value through the getter at run time and
        /// get no literal compiled into their own code. The key literal repeats the property name
        /// by hand, so renaming only one side breaks the match, and nothing here checks that the
        /// two agree.
        /// </summary>
        public static string RES_TOK_4433 => RC.GetStr("RES_TOK_4433");
        public static string RES_TOK_4434 => RC.GetStr("RES_TOK_4434");
        public static string RES_TOK_4435 => RC.GetStr("RES_TOK_4435");
        public static string RES_TOK_4436 => RC.GetStr("RES_TOK_4436");
        public static string RES_TOK_4437 => RC.GetStr("RES_TOK_4437");
        public static string RES_TOK_4438 => RC.GetStr("RES_TOK_4438");
        public static string RES_TOK_4439 => RC.GetStr("RES_TOK_4439");
        /// <summary>
        /// RES_TOK_444 follows RES_TOK_4439 because the names first differ at the third digit,
        /// where '4' sorts above '3'. It comes before RES_TOK_4440 because "444" is a prefix of
        /// "4440", and a prefix sorts first.
        /// </summary>
        public static string RES_TOK_444 => RC.GetStr("RES_TOK_444");
        /// <summary>
        /// The ten keys RES_TOK_4440 to RES_TOK_4449 follow. The same ten-entry cycle then repeats,
        /// with each three-digit key placed just ahead of the four-digit keys it prefixes.
        /// </summary>
        public static string RES_TOK_4440 => RC.GetStr("RES_TOK_4440");
        public static string RES_TOK_4441 => RC.GetStr("RES_TOK_4441");
        public static string RES_TOK_4442 => RC.GetStr("RES_TOK_4442");
        public static string RES_TOK_4443 => RC.GetStr("RES_TOK_4443");
        public static string RES_TOK_4444 => RC.GetStr("RES_TOK_4444");
        public static string RES_TOK_4445 => RC.GetStr("RES_TOK_4445");
        public static string RES_TOK_4446 => RC.GetStr("RES_TOK_4446");
        public static string RES_TOK_4447 => RC.GetStr("RES_TOK_4447");
        public static string RES_TOK_4448 => RC.GetStr("RES_TOK_4448");
        public static string RES_TOK_4449 => RC.GetStr("RES_TOK_4449");
        /// <summary>
        /// Worked example of the cycle: "4449" and "445" first differ at the third digit, where '4'
        /// is below '5', so RES_TOK_4449 comes first. "445" then prefixes "4450", so RES_TOK_445
        /// precedes RES_TOK_4450.
        /// </summary>
        public static string RES_TOK_445 => RC.GetStr("RES_TOK_445");
        public static string RES_TOK_4450 => RC.GetStr("RES_TOK_4450");
        public static string RES_TOK_4451 => RC.GetStr("RES_TOK_4451");
        public static string RES_TOK_4452 => RC.GetStr("RES_TOK_4452");
        public static string RES_TOK_4453 => RC.GetStr("RES_TOK_4453");
        public static string RES_TOK_4454 => RC.GetStr("RES_TOK_4454");
        public static string RES_TOK_4455 => RC.GetStr("RES_TOK_4455");
        /// <summary>
        /// The ordering is only a layout choice. The compiler does not require it, and the value
        /// returned depends only on the key literal, not on where the property sits.
        /// </summary>
        public static string RES_TOK_4456 => RC.GetStr("RES_TOK_4456");
        public static string RES_TOK_4457 => RC.GetStr("RES_TOK_4457");
        public static string RES_TOK_4458 => RC.GetStr("RES_TOK_4458");
        public static string RES_TOK_4459 => RC.GetStr("RES_TOK_4459");
        public static string RES_TOK_446 => RC.GetStr("RES_TOK_446");
        public static string RES_TOK_4460 => RC.GetStr("RES_TOK_4460");
        public static string RES_TOK_4461 => RC.GetStr("RES_TOK_4461");
        public static string RES_TOK_4462 => RC.GetStr("RES_TOK_4462");
        public static string RES_TOK_4463 => RC.GetStr("RES_TOK_4463");
        public static string RES_TOK_4464 => RC.GetStr("RES_TOK_4464");
        public static string RES_TOK_4465 => RC.GetStr("RES_TOK_4465");
        public static string RES_TOK_4466 => RC.GetStr("RES_TOK_4466");
        public static string RES_TOK_4467 => RC.GetStr("RES_TOK_4467");
        public static string RES_TOK_4468 => RC.GetStr("RES_TOK_4468");
        public static string RES_TOK_4469 => RC.GetStr("RES_TOK_4469");
        public static string RES_TOK_447 => RC.GetStr("RES_TOK_447");
        public static string RES_TOK_4470 => RC.GetStr("RES_TOK_4470");
        public static string RES_TOK_4471 => RC.GetStr("RES_TOK_4471");
        public static string RES_TOK_4472 => RC.GetStr("RES_TOK_4472");
        public static string RES_TOK_4473 => RC.GetStr("RES_TOK_4473");
        public static string RES_TOK_4474 => RC.GetStr("RES_TOK_4474");
        public static string RES_TOK_4475 => RC.GetStr("RES_TOK_4475");
        public static string RES_TOK_4476 => RC.GetStr("RES_TOK_4476");
        public static string RES_TOK_4477 => RC.GetStr("RES_TOK_4477");
        public static string RES_TOK_4478 => RC.GetStr("RES_TOK_4478");
        public static string RES_TOK_4479 => RC.GetStr("RES_TOK_4479");
        public static string RES_TOK_448 => RC.GetStr("RES_TOK_448");
        public static string RES_TOK_4480 => RC.GetStr("RES_TOK_4480");
        public static string RES_TOK_4481 => RC.GetStr("RES_TOK_4481");
        public static string RES_TOK_4482 => RC.GetStr("RES_TOK_4482");
        public static string RES_TOK_4483 => RC.GetStr("RES_TOK_4483");
        public static string RES_TOK_4484 => RC.GetStr("RES_TOK_4484");
        public static string RES_TOK_4485 => RC.GetStr("RES_TOK_4485");
        public static string RES_TOK_4486 => RC.GetStr("RES_TOK_4486");
        public static string RES_TOK_4487 => RC.GetStr("RES_TOK_4487");
        public static string RES_TOK_4488 => RC.GetStr("RES_TOK_4488");
        public static string RES_TOK_4489 => RC.GetStr("RES_TOK_4489");
        public static string RES_TOK_449 => RC.GetStr("RES_TOK_449");
        public static string RES_TOK_4490 => RC.GetStr("RES_TOK_4490");
        public static string RES_TOK_4491 => RC.GetStr("RES_TOK_4491");
        public static string RES_TOK_4492 => RC.GetStr("RES_TOK_4492");
        public static string RES_TOK_4493 => RC.GetStr("RES_TOK_4493");
        public static string RES_TOK_4494 => RC.GetStr("RES_TOK_4494");
        public static string RES_TOK_4495 => RC.GetStr("RES_TOK_4495");
        public static string RES_TOK_4496 => RC.GetStr("RES_TOK_4496");
        public static string RES_TOK_4497 => RC.GetStr("RES_TOK_4497");
        public static string RES_TOK_4498 => RC.GetStr("RES_TOK_4498");
        public static string RES_TOK_4499 => RC.GetStr("RES_TOK_4499");
        /// <summary>
        /// RES_TOK_45 is a two-digit key that sorts here. It follows RES_TOK_4499 because the names
        /// differ at the second digit, where '5' is above '4'. It precedes RES_TOK_450 because it
        /// is a prefix of every key that starts with 45.
        /// </summary>
        public static string RES_TOK_45 => RC.GetStr("RES_TOK_45");
        /// <summary>
        /// RES_TOK_450 then comes before RES_TOK_4500 for the same prefix reason, so the ten-entry
        /// cycle carries on unchanged after the two-digit key.
        /// </summary>
        public static string RES_TOK_450 => RC.GetStr("RES_TOK_450");
        public static string RES_TOK_4500 => RC.GetStr("RES_TOK_4500");
        public static string RES_TOK_4501 => RC.GetStr("RES_TOK_4501");
        public static string RES_TOK_4502 => RC.GetStr("RES_TOK_4502");
        public static string RES_TOK_4503 => RC.GetStr("RES_TOK_4503");
        public static string RES_TOK_4504 => RC.GetStr("RES_TOK_4504");
        public static string RES_TOK_4505 => RC.GetStr("RES_TOK_4505");
        public static string RES_TOK_4506 => RC.GetStr("RES_TOK_4506");
        public static string RES_TOK_4507 => RC.GetStr("RES_TOK_4507");
        public static string RES_TOK_4508 => RC.GetStr("RES_TOK_4508");
        public static string RES_TOK_4509 => RC.GetStr("RES_TOK_4509");
        public static string RES_TOK_451 => RC.GetStr("RES_TOK_451");
        public static string RES_TOK_4510 => RC.GetStr("RES_TOK_4510");
        public static string RES_TOK_4511 => RC.GetStr("RES_TOK_4511");
        public static string RES_TOK_4512 => RC.GetStr("RES_TOK_4512");
        public static string RES_TOK_4513 => RC.GetStr("RES_TOK_4513");
        public static string RES_TOK_4514 => RC.GetStr("RES_TOK_4514");
        public static string RES_TOK_4515 => RC.GetStr("RES_TOK_4515");
        public static string RES_TOK_4516 => RC.GetStr("RES_TOK_4516");
        public static string RES_TOK_4517 => RC.GetStr("RES_TOK_4517");
        public static string RES_TOK_4518 => RC.GetStr("RES_TOK_4518");
        public static string RES_TOK_4519 => RC.GetStr("RES_TOK_4519");
        public static string RES_TOK_452 => RC.GetStr("RES_TOK_452");
        public static string RES_TOK_4520 => RC.GetStr("RES_TOK_4520");
        public static string RES_TOK_4521 => RC.GetStr("RES_TOK_4521");
        public static string RES_TOK_4522 => RC.GetStr("RES_TOK_4522");
        public static string RES_TOK_4523 => RC.GetStr("RES_TOK_4523");
        public static string RES_TOK_4524 => RC.GetStr("RES_TOK_4524");
        public static string RES_TOK_4525 => RC.GetStr("RES_TOK_4525");
        public static string RES_TOK_4526 => RC.GetStr("RES_TOK_4526");
        public static string RES_TOK_4527 => RC.GetStr("RES_TOK_4527");
        public static string RES_TOK_4528 => RC.GetStr("RES_TOK_4528");
        public static string RES_TOK_4529 => RC.GetStr("RES_TOK_4529");
        public static string RES_TOK_453 => RC.GetStr("RES_TOK_453");
        public static string RES_TOK_4530 => RC.GetStr("RES_TOK_4530");
        public static string RES_TOK_4531 => RC.GetStr("RES_TOK_4531");
        public static string RES_TOK_4532 => RC.GetStr("RES_TOK_4532");
        public static string RES_TOK_4533 => RC.GetStr("RES_TOK_4533");
        public static string RES_TOK_4534 => RC.GetStr("RES_TOK_4534");
        public static string RES_TOK_4535 => RC.GetStr("RES_TOK_4535");
        public static string RES_TOK_4536 => RC.GetStr("RES_TOK_4536");
        public static string RES_TOK_4537 => RC.GetStr("RES_TOK_4537");
        public static string RES_TOK_4538 => RC.GetStr("RES_TOK_4538");
        public static string RES_TOK_4539 => RC.GetStr("RES_TOK_4539");
        public static string RES_TOK_454 => RC.GetStr("RES_TOK_454");
        public static string RES_TOK_4540 => RC.GetStr("RES_TOK_4540");
        public static string RES_TOK_4541 => RC.GetStr("RES_TOK_4541");
        public static string RES_TOK_4542 => RC.GetStr("RES_TOK_4542");
        public static string RES_TOK_4543 => RC.GetStr("RES_TOK_4543");
        public static string RES_TOK_4544 => RC.GetStr("RES_TOK_4544");
        public static string RES_TOK_4545 => RC.GetStr("RES_TOK_4545");
        public static string RES_TOK_4546 => RC.GetStr("RES_TOK_4546");
        public static string RES_TOK_4547 => RC.GetStr("RES_TOK_4547");
        public static string RES_TOK_4548 => RC.GetStr("RES_TOK_4548");
        public static string RES_TOK_4549 => RC.GetStr("RES_TOK_4549");
        public static string RES_TOK_455 => RC.GetStr("RES_TOK_455");
        public static string RES_TOK_4550 => RC.GetStr("RES_TOK_4550");
        public static string RES_TOK_4551 => RC.GetStr("RES_TOK_4551");
        public static string RES_TOK_4552 => RC.GetStr("RES_TOK_4552");
        public static string RES_TOK_4553 => RC.GetStr("RES_TOK_4553");
        public static string RES_TOK_4554 => RC.GetStr("RES_TOK_4554");
        public static string RES_TOK_4555 => RC.GetStr("RES_TOK_4555");
        public static string RES_TOK_4556 => RC.GetStr("RES_TOK_4556");
        public static string RES_TOK_4557 => RC.GetStr("RES_TOK_4557");
        public static string RES_TOK_4558 => RC.GetStr("RES_TOK_4558");
        public static string RES_TOK_4559 => RC.GetStr("RES_TOK_4559");
        /// <summary>
        /// The getter does no null check and catches nothing. Whatever RC.GetStr yields, null
        /// included if it yields one, reaches the caller unchanged, and any exception it throws
        /// leaves through the property. The declared type string also means RC.GetStr's result must
        /// convert implicitly to string, or this line does not compile.
        /// </summary>
        public static string RES_TOK_456 => RC.GetStr("RES_TOK_456");
        public static string RES_TOK_4560 => RC.GetStr("RES_TOK_4560");
        public static string RES_TOK_4561 => RC.GetStr("RES_TOK_4561");
        public static string RES_TOK_4562 => RC.GetStr("RES_TOK_4562");
        public static string RES_TOK_4563 => RC.GetStr("RES_TOK_4563");
        public static string RES_TOK_4564 => RC.GetStr("RES_TOK_4564");
        public static string RES_TOK_4565 => RC.GetStr("RES_TOK_4565");
        public static string RES_TOK_4566 => RC.GetStr("RES_TOK_4566");
        public static string RES_TOK_4567 => RC.GetStr("RES_TOK_4567");
        public static string RES_TOK_4568 => RC.GetStr("RES_TOK_4568");
        public static string RES_TOK_4569 => RC.GetStr("RES_TOK_4569");
        public static string RES_TOK_457 => RC.GetStr("RES_TOK_457");
        public static string RES_TOK_4570 => RC.GetStr("RES_TOK_4570");
        public static string RES_TOK_4571 => RC.GetStr("RES_TOK_4571");
        public static string RES_TOK_4572 => RC.GetStr("RES_TOK_4572");
        public static string RES_TOK_4573 => RC.GetStr("RES_TOK_4573");
        public static string RES_TOK_4574 => RC.GetStr("RES_TOK_4574");
        public static string RES_TOK_4575 => RC.GetStr("RES_TOK_4575");
        public static string RES_TOK_4576 => RC.GetStr("RES_TOK_4576");
        public static string RES_TOK_4577 => RC.GetStr("RES_TOK_4577");
        public static string RES_TOK_4578 => RC.GetStr("RES_TOK_4578");
        public static string RES_TOK_4579 => RC.GetStr("RES_TOK_4579");
        public static string RES_TOK_458 => RC.GetStr("RES_TOK_458");
        public static string RES_TOK_4580 => RC.GetStr("RES_TOK_4580");
        public static string RES_TOK_4581 => RC.GetStr("RES_TOK_4581");
        public static string RES_TOK_4582 => RC.GetStr("RES_TOK_4582");
        public static string RES_TOK_4583 => RC.GetStr("RES_TOK_4583");
        public static string RES_TOK_4584 => RC.GetStr("RES_TOK_4584");
        public static string RES_TOK_4585 => RC.GetStr("RES_TOK_4585");
        public static string RES_TOK_4586 => RC.GetStr("RES_TOK_4586");
        public static string RES_TOK_4587 => RC.GetStr("RES_TOK_4587");
        public static string RES_TOK_4588 => RC.GetStr("RES_TOK_4588");
        public static string RES_TOK_4589 => RC.GetStr("RES_TOK_4589");
        public static string RES_TOK_459 => RC.GetStr("RES_TOK_459");
        public static string RES_TOK_4590 => RC.GetStr("RES_TOK_4590");
        public static string RES_TOK_4591 => RC.GetStr("RES_TOK_4591");
        public static string RES_TOK_4592 => RC.GetStr("RES_TOK_4592");
        public static string RES_TOK_4593 => RC.GetStr("RES_TOK_4593");
        public static string RES_TOK_4594 => RC.GetStr("RES_TOK_4594");
        public static string RES_TOK_4595 => RC.GetStr("RES_TOK_4595");
        public static string RES_TOK_4596 => RC.GetStr("RES_TOK_4596");
        public static string RES_TOK_4597 => RC.GetStr("RES_TOK_4597");
        public static string RES_TOK_4598 => RC.GetStr("RES_TOK_4598");
        public static string RES_TOK_4599 => RC.GetStr("RES_TOK_4599");
        /// <summary>
        /// RES_TOK_46 mirrors RES_TOK_45. It follows RES_TOK_4599 because '6' sorts above '5' at
        /// the second digit, and it precedes RES_TOK_460, which it prefixes.
        /// </summary>
        public static string RES_TOK_46 => RC.GetStr("RES_TOK_46");
        /// <summary>
        /// RES_TOK_460 leads the last run of the cycle, which continues through RES_TOK_468 in the
        /// same pattern as the 445 to 459 runs above.
        /// </summary>
        public static string RES_TOK_460 => RC.GetStr("RES_TOK_460");
        public static string RES_TOK_4600 => RC.GetStr("RES_TOK_4600");
        public static string RES_TOK_4601 => RC.GetStr("RES_TOK_4601");
        public static string RES_TOK_4602 => RC.GetStr("RES_TOK_4602");
        public static string RES_TOK_4603 => RC.GetStr("RES_TOK_4603");
        public static string RES_TOK_4604 => RC.GetStr("RES_TOK_4604");
        public static string RES_TOK_4605 => RC.GetStr("RES_TOK_4605");
        public static string RES_TOK_4606 => RC.GetStr("RES_TOK_4606");
        public static string RES_TOK_4607 => RC.GetStr("RES_TOK_4607");
        public static string RES_TOK_4608 => RC.GetStr("RES_TOK_4608");
        public static string RES_TOK_4609 => RC.GetStr("RES_TOK_4609");
        public static string RES_TOK_461 => RC.GetStr("RES_TOK_461");
        public static string RES_TOK_4610 => RC.GetStr("RES_TOK_4610");
        public static string RES_TOK_4611 => RC.GetStr("RES_TOK_4611");
        public static string RES_TOK_4612 => RC.GetStr("RES_TOK_4612");
        public static string RES_TOK_4613 => RC.GetStr("RES_TOK_4613");
        public static string RES_TOK_4614 => RC.GetStr("RES_TOK_4614");
        public static string RES_TOK_4615 => RC.GetStr("RES_TOK_4615");
        public static string RES_TOK_4616 => RC.GetStr("RES_TOK_4616");
        public static string RES_TOK_4617 => RC.GetStr("RES_TOK_4617");
        public static string RES_TOK_4618 => RC.GetStr("RES_TOK_4618");
        public static string RES_TOK_4619 => RC.GetStr("RES_TOK_4619");
        public static string RES_TOK_462 => RC.GetStr("RES_TOK_462");
        public static string RES_TOK_4620 => RC.GetStr("RES_TOK_4620");
        public static string RES_TOK_4621 => RC.GetStr("RES_TOK_4621");
        public static string RES_TOK_4622 => RC.GetStr("RES_TOK_4622");
        public static string RES_TOK_4623 => RC.GetStr("RES_TOK_4623");
        public static string RES_TOK_4624 => RC.GetStr("RES_TOK_4624");
        public static string RES_TOK_4625 => RC.GetStr("RES_TOK_4625");
        public static string RES_TOK_4626 => RC.GetStr("RES_TOK_4626");
        public static string RES_TOK_4627 => RC.GetStr("RES_TOK_4627");
        public static string RES_TOK_4628 => RC.GetStr("RES_TOK_4628");
        public static string RES_TOK_4629 => RC.GetStr("RES_TOK_4629");
        public static string RES_TOK_463 => RC.GetStr("RES_TOK_463");
        public static string RES_TOK_4630 => RC.GetStr("RES_TOK_4630");
        public static string RES_TOK_4631 => RC.GetStr("RES_TOK_4631");
        public static string RES_TOK_4632 => RC.GetStr("RES_TOK_4632");
        public static string RES_TOK_4633 => RC.GetStr("RES_TOK_4633");
        public static string RES_TOK_4634 => RC.GetStr("RES_TOK_4634");
        public static string RES_TOK_4635 => RC.GetStr("RES_TOK_4635");
        public static string RES_TOK_4636 => RC.GetStr("RES_TOK_4636");
        public static string RES_TOK_4637 => RC.GetStr("RES_TOK_4637");
        public static string RES_TOK_4638 => RC.GetStr("RES_TOK_4638");
        public static string RES_TOK_4639 => RC.GetStr("RES_TOK_4639");
        public static string RES_TOK_464 => RC.GetStr("RES_TOK_464");
        public static string RES_TOK_4640 => RC.GetStr("RES_TOK_4640");
        public static string RES_TOK_4641 => RC.GetStr("RES_TOK_4641");
        public static string RES_TOK_4642 => RC.GetStr("RES_TOK_4642");
        public static string RES_TOK_4643 => RC.GetStr("RES_TOK_4643");
        public static string RES_TOK_4644 => RC.GetStr("RES_TOK_4644");
        public static string RES_TOK_4645 => RC.GetStr("RES_TOK_4645");
        public static string RES_TOK_4646 => RC.GetStr("RES_TOK_4646");
        public static string RES_TOK_4647 => RC.GetStr("RES_TOK_4647");
        public static string RES_TOK_4648 => RC.GetStr("RES_TOK_4648");
        public static string RES_TOK_4649 => RC.GetStr("RES_TOK_4649");
        public static string RES_TOK_465 => RC.GetStr("RES_TOK_465");
        public static string RES_TOK_4650 => RC.GetStr("RES_TOK_4650");
        public static string RES_TOK_4651 => RC.GetStr("RES_TOK_4651");
        public static string RES_TOK_4652 => RC.GetStr("RES_TOK_4652");
        public static string RES_TOK_4653 => RC.GetStr("RES_TOK_4653");
        public static string RES_TOK_4654 => RC.GetStr("RES_TOK_4654");
        public static string RES_TOK_4655 => RC.GetStr("RES_TOK_4655");
        public static string RES_TOK_4656 => RC.GetStr("RES_TOK_4656");
        public static string RES_TOK_4657 => RC.GetStr("RES_TOK_4657");
        public static string RES_TOK_4658 => RC.GetStr("RES_TOK_4658");
        public static string RES_TOK_4659 => RC.GetStr("RES_TOK_4659");
        public static string RES_TOK_466 => RC.GetStr("RES_TOK_466");
        public static string RES_TOK_4660 => RC.GetStr("RES_TOK_4660");
        public static string RES_TOK_4661 => RC.GetStr("RES_TOK_4661");
        public static string RES_TOK_4662 => RC.GetStr("RES_TOK_4662");
        public static string RES_TOK_4663 => RC.GetStr("RES_TOK_4663");
        public static string RES_TOK_4664 => RC.GetStr("RES_TOK_4664");
        public static string RES_TOK_4665 => RC.GetStr("RES_TOK_4665");
        public static string RES_TOK_4666 => RC.GetStr("RES_TOK_4666");
        public static string RES_TOK_4667 => RC.GetStr("RES_TOK_4667");
        public static string RES_TOK_4668 => RC.GetStr("RES_TOK_4668");
        public static string RES_TOK_4669 => RC.GetStr("RES_TOK_4669");
        public static string RES_TOK_467 => RC.GetStr("RES_TOK_467");
        public static string RES_TOK_4670 => RC.GetStr("RES_TOK_4670");
        public static string RES_TOK_4671 => RC.GetStr("RES_TOK_4671");
        public static string RES_TOK_4672 => RC.GetStr("RES_TOK_4672");
        public static string RES_TOK_4673 => RC.GetStr("RES_TOK_4673");
        public static string RES_TOK_4674 => RC.GetStr("RES_TOK_4674");
        public static string RES_TOK_4675 => RC.GetStr("RES_TOK_4675");
        public static string RES_TOK_4676 => RC.GetStr("RES_TOK_4676");
        public static string RES_TOK_4677 => RC.GetStr("RES_TOK_4677");
        public static string RES_TOK_4678 => RC.GetStr("RES_TOK_4678");
        public static string RES_TOK_4679 => RC.GetStr("RES_TOK_4679");
        /// <summary>
        /// RES_TOK_468 is the last three-digit key here and sorts after RES_TOK_4679 because '8' is
        /// above '7' at the third digit. Only RES_TOK_4680 to RES_TOK_4688 follow it, which brings
        /// the four-digit keys from 4433 to 4688 to 256. Adding the 25 three-digit keys and the 2
        /// two-digit keys gives 283 properties in total.
        /// </summary>
        public static string RES_TOK_468 => RC.GetStr("RES_TOK_468");
        public static string RES_TOK_4680 => RC.GetStr("RES_TOK_4680");
        public static string RES_TOK_4681 => RC.GetStr("RES_TOK_4681");
        public static string RES_TOK_4682 => RC.GetStr("RES_TOK_4682");
        public static string RES_TOK_4683 => RC.GetStr("RES_TOK_4683");
        public static string RES_TOK_4684 => RC.GetStr("RES_TOK_4684");
        public static string RES_TOK_4685 => RC.GetStr("RES_TOK_4685");
        public static string RES_TOK_4686 => RC.GetStr("RES_TOK_4686");
        public static string RES_TOK_4687 => RC.GetStr("RES_TOK_4687");
        /// <summary>
        /// This is the final member declared in this file. A key placed after it would keep the
        /// same character-by-character order only if its name sorts above "4688" at the first digit
        /// where the two differ.
        /// </summary>
        public static string RES_TOK_4688 => RC.GetStr("RES_TOK_4688");
    }
}
