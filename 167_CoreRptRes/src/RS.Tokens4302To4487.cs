/*
 * Exposes a flat set of read-only static string properties on the static partial class RS, so
 * callers read them by name without creating an instance. Each getter passes the literal form of
 * its own property name as the only argument to RC.GetStr and returns that call's result. No
 * getter has a backing field, so every read repeats the call instead of reusing an earlier result.
 * The properties share no state and need no call order. The one rule tying them together is that
 * each string literal matches its property name character for character. Members are ordered by
 * comparing their names character by character, not by numeric value.
 */
using System;
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// The key literal and the property name must stay identical. Renaming one without the
		/// other makes the property pass a different key to RC.GetStr, and the compiler does not
		/// catch it because it never compares the two. The getter adds no null check of its own, so
		/// the NotNull marking relies entirely on what RC.GetStr returns.
		/// </summary>
		[NotNull] public static String RES_TOK_4302 { get { return RC.GetStr("RES_TOK_4302"); } }
		/// <summary>
		/// Because the body is a single call with no field, reading RES_TOK_4303 twice calls
		/// RC.GetStr twice with the same key. Any reuse of a result has to happen in the caller,
		/// for example by reading the property once into a local.
		/// </summary>
		[NotNull] public static String RES_TOK_4303 { get { return RC.GetStr("RES_TOK_4303"); } }
		[NotNull] public static String RES_TOK_4304 { get { return RC.GetStr("RES_TOK_4304"); } }
		[NotNull] public static String RES_TOK_4305 { get { return RC.GetStr("RES_TOK_4305"); } }
		[NotNull] public static String RES_TOK_4306 { get { return RC.GetStr("RES_TOK_4306"); } }
		[NotNull] public static String RES_TOK_4307 { get { return RC.GetStr("RES_TOK_4307"); } }
		[NotNull] public static String RES_TOK_4308 { get { return RC.GetStr("RES_TOK_4308"); } }
		[NotNull] public static String RES_TOK_4309 { get { return RC.GetStr("RES_TOK_4309"); } }
		/// <summary>
		/// Names sort by character, not by number. "RES_TOK_431" follows "RES_TOK_4309" because at
		/// the eleventh character '1' is greater than '0'. It precedes "RES_TOK_4310" because it is
		/// a prefix of that name, and the shorter string sorts first. Besides the four-digit keys
		/// from RES_TOK_4302 to RES_TOK_4487, the same class body carries three-digit keys and one
		/// two-digit key, interleaved by this order.
		/// </summary>
		[NotNull] public static String RES_TOK_431 { get { return RC.GetStr("RES_TOK_431"); } }
		[NotNull] public static String RES_TOK_4310 { get { return RC.GetStr("RES_TOK_4310"); } }
		[NotNull] public static String RES_TOK_4311 { get { return RC.GetStr("RES_TOK_4311"); } }
		[NotNull] public static String RES_TOK_4312 { get { return RC.GetStr("RES_TOK_4312"); } }
		[NotNull] public static String RES_TOK_4313 { get { return RC.GetStr("RES_TOK_4313"); } }
		[NotNull] public static String RES_TOK_4314 { get { return RC.GetStr("RES_TOK_4314"); } }
		[NotNull] public static String RES_TOK_4315 { get { return RC.GetStr("RES_TOK_4315"); } }
		[NotNull] public static String RES_TOK_4316 { get { return RC.GetStr("RES_TOK_4316"); } }
		[NotNull] public static String RES_TOK_4317 { get { return RC.GetStr("RES_TOK_4317"); } }
		[NotNull] public static String RES_TOK_4318 { get { return RC.GetStr("RES_TOK_4318"); } }
		[NotNull] public static String RES_TOK_4319 { get { return RC.GetStr("RES_TOK_4319"); } }
		/// <summary>
		/// The same rule places RES_TOK_432 after RES_TOK_4319 and before RES_TOK_4320. Each
		/// three-digit key from 431 through 439 heads the run of four-digit keys that share its
		/// first three digits. A new key should be inserted where this order puts it, so the list
		/// stays easy to scan.
		/// </summary>
		[NotNull] public static String RES_TOK_432 { get { return RC.GetStr("RES_TOK_432"); } }
		[NotNull] public static String RES_TOK_4320 { get { return RC.GetStr("RES_TOK_4320"); } }
		[NotNull] public static String RES_TOK_4321 { get { return RC.GetStr("RES_TOK_4321"); } }
		[NotNull] public static String RES_TOK_4322 { get { return RC.GetStr("RES_TOK_4322"); } }
		[NotNull] public static String RES_TOK_4323 { get { return RC.GetStr("RES_TOK_4323"); } }
		[NotNull] public static String RES_TOK_4324 { get { return RC.GetStr("RES_TOK_4324"); } }
		[NotNull] public static String RES_TOK_4325 { get { return RC.GetStr("RES_TOK_4325"); } }
		[NotNull] public static String RES_TOK_4326 { get { return RC.GetStr("RES_TOK_4326"); } }
		[NotNull] public static String RES_TOK_4327 { get { return RC.GetStr("RES_TOK_4327"); } }
		[NotNull] public static String RES_TOK_4328 { get { return RC.GetStr("RES_TOK_4328"); } }
		[NotNull] public static String RES_TOK_4329 { get { return RC.GetStr("RES_TOK_4329"); } }
		[NotNull] public static String RES_TOK_433 { get { return RC.GetStr("RES_TOK_433"); } }
		[NotNull] public static String RES_TOK_4330 { get { return RC.GetStr("RES_TOK_4330"); } }
		[NotNull] public static String RES_TOK_4331 { get { return RC.GetStr("RES_TOK_4331"); } }
		[NotNull] public static String RES_TOK_4332 { get { return RC.GetStr("RES_TOK_4332"); } }
		[NotNull] public static String RES_TOK_4333 { get { return RC.GetStr("RES_TOK_4333"); } }
		[NotNull] public static String RES_TOK_4334 { get { return RC.GetStr("RES_TOK_4334"); } }
		[NotNull] public static String RES_TOK_4335 { get { return RC.GetStr("RES_TOK_4335"); } }
		[NotNull] public static String RES_TOK_4336 { get { return RC.GetStr("RES_TOK_4336"); } }
		[NotNull] public static String RES_TOK_4338 { get { return RC.GetStr("RES_TOK_4338"); } }
		[NotNull] public static String RES_TOK_4339 { get { return RC.GetStr("RES_TOK_4339"); } }
		[NotNull] public static String RES_TOK_434 { get { return RC.GetStr("RES_TOK_434"); } }
		[NotNull] public static String RES_TOK_4340 { get { return RC.GetStr("RES_TOK_4340"); } }
		[NotNull] public static String RES_TOK_4341 { get { return RC.GetStr("RES_TOK_4341"); } }
		[NotNull] public static String RES_TOK_4342 { get { return RC.GetStr("RES_TOK_4342"); } }
		[NotNull] public static String RES_TOK_4343 { get { return RC.GetStr("RES_TOK_4343"); } }
		[NotNull] public static String RES_TOK_4345 { get { return RC.GetStr("RES_TOK_4345"); } }
		[NotNull] public static String RES_TOK_4346 { get { return RC.GetStr("RES_TOK_4346"); } }
		[NotNull] public static String RES_TOK_4347 { get { return RC.GetStr("RES_TOK_4347"); } }
		[NotNull] public static String RES_TOK_4349 { get { return RC.GetStr("RES_TOK_4349"); } }
		[NotNull] public static String RES_TOK_435 { get { return RC.GetStr("RES_TOK_435"); } }
		[NotNull] public static String RES_TOK_4350 { get { return RC.GetStr("RES_TOK_4350"); } }
		[NotNull] public static String RES_TOK_4351 { get { return RC.GetStr("RES_TOK_4351"); } }
		[NotNull] public static String RES_TOK_4352 { get { return RC.GetStr("RES_TOK_4352"); } }
		[NotNull] public static String RES_TOK_4354 { get { return RC.GetStr("RES_TOK_4354"); } }
		[NotNull] public static String RES_TOK_4355 { get { return RC.GetStr("RES_TOK_4355"); } }
		[NotNull] public static String RES_TOK_4356 { get { return RC.GetStr("RES_TOK_4356"); } }
		[NotNull] public static String RES_TOK_4357 { get { return RC.GetStr("RES_TOK_4357"); } }
		[NotNull] public static String RES_TOK_4358 { get { return RC.GetStr("RES_TOK_4358"); } }
		[NotNull] public static String RES_TOK_4359 { get { return RC.GetStr("RES_TOK_4359"); } }
		[NotNull] public static String RES_TOK_436 { get { return RC.GetStr("RES_TOK_436"); } }
		[NotNull] public static String RES_TOK_4360 { get { return RC.GetStr("RES_TOK_4360"); } }
		[NotNull] public static String RES_TOK_4361 { get { return RC.GetStr("RES_TOK_4361"); } }
		[NotNull] public static String RES_TOK_4362 { get { return RC.GetStr("RES_TOK_4362"); } }
		[NotNull] public static String RES_TOK_4363 { get { return RC.GetStr("RES_TOK_4363"); } }
		[NotNull] public static String RES_TOK_4364 { get { return RC.GetStr("RES_TOK_4364"); } }
		[NotNull] public static String RES_TOK_4365 { get { return RC.GetStr("RES_TOK_4365"); } }
		[NotNull] public static String RES_TOK_4366 { get { return RC.GetStr("RES_TOK_4366"); } }
		[NotNull] public static String RES_TOK_4367 { get { return RC.GetStr("RES_TOK_4367"); } }
		[NotNull] public static String RES_TOK_4368 { get { return RC.GetStr("RES_TOK_4368"); } }
		[NotNull] public static String RES_TOK_4369 { get { return RC.GetStr("RES_TOK_4369"); } }
		[NotNull] public static String RES_TOK_437 { get { return RC.GetStr("RES_TOK_437"); } }
		[NotNull] public static String RES_TOK_4370 { get { return RC.GetStr("RES_TOK_4370"); } }
		[NotNull] public static String RES_TOK_4371 { get { return RC.GetStr("RES_TOK_4371"); } }
		[NotNull] public static String RES_TOK_4372 { get { return RC.GetStr("RES_TOK_4372"); } }
		[NotNull] public static String RES_TOK_4373 { get { return RC.GetStr("RES_TOK_4373"); } }
		[NotNull] public static String RES_TOK_4374 { get { return RC.GetStr("RES_TOK_4374"); } }
		[NotNull] public static String RES_TOK_4375 { get { return RC.GetStr("RES_TOK_4375"); } }
		[NotNull] public static String RES_TOK_4376 { get { return RC.GetStr("RES_TOK_4376"); } }
		[NotNull] public static String RES_TOK_4377 { get { return RC.GetStr("RES_TOK_4377"); } }
		[NotNull] public static String RES_TOK_4378 { get { return RC.GetStr("RES_TOK_4378"); } }
		[NotNull] public static String RES_TOK_4379 { get { return RC.GetStr("RES_TOK_4379"); } }
		[NotNull] public static String RES_TOK_438 { get { return RC.GetStr("RES_TOK_438"); } }
		[NotNull] public static String RES_TOK_4380 { get { return RC.GetStr("RES_TOK_4380"); } }
		[NotNull] public static String RES_TOK_4381 { get { return RC.GetStr("RES_TOK_4381"); } }
		[NotNull] public static String RES_TOK_4382 { get { return RC.GetStr("RES_TOK_4382"); } }
		[NotNull] public static String RES_TOK_4383 { get { return RC.GetStr("RES_TOK_4383"); } }
		[NotNull] public static String RES_TOK_4384 { get { return RC.GetStr("RES_TOK_4384"); } }
		[NotNull] public static String RES_TOK_4385 { get { return RC.GetStr("RES_TOK_4385"); } }
		[NotNull] public static String RES_TOK_4386 { get { return RC.GetStr("RES_TOK_4386"); } }
		[NotNull] public static String RES_TOK_4387 { get { return RC.GetStr("RES_TOK_4387"); } }
		[NotNull] public static String RES_TOK_4388 { get { return RC.GetStr("RES_TOK_4388"); } }
		[NotNull] public static String RES_TOK_4389 { get { return RC.GetStr("RES_TOK_4389"); } }
		[NotNull] public static String RES_TOK_439 { get { return RC.GetStr("RES_TOK_439"); } }
		[NotNull] public static String RES_TOK_4390 { get { return RC.GetStr("RES_TOK_4390"); } }
		[NotNull] public static String RES_TOK_4391 { get { return RC.GetStr("RES_TOK_4391"); } }
		[NotNull] public static String RES_TOK_4392 { get { return RC.GetStr("RES_TOK_4392"); } }
		[NotNull] public static String RES_TOK_4393 { get { return RC.GetStr("RES_TOK_4393"); } }
		[NotNull] public static String RES_TOK_4394 { get { return RC.GetStr("RES_TOK_4394"); } }
		[NotNull] public static String RES_TOK_4395 { get { return RC.GetStr("RES_TOK_4395"); } }
		[NotNull] public static String RES_TOK_4396 { get { return RC.GetStr("RES_TOK_4396"); } }
		[NotNull] public static String RES_TOK_4397 { get { return RC.GetStr("RES_TOK_4397"); } }
		[NotNull] public static String RES_TOK_4398 { get { return RC.GetStr("RES_TOK_4398"); } }
		[NotNull] public static String RES_TOK_4399 { get { return RC.GetStr("RES_TOK_4399"); } }
		/// <summary>
		/// The two-digit RES_TOK_44 lands after RES_TOK_4399 and before RES_TOK_440. Against
		/// "RES_TOK_4399", its tenth character '4' is greater than '3'. Against "RES_TOK_440", it
		/// is a prefix, so it sorts first.
		/// </summary>
		[NotNull] public static String RES_TOK_44 { get { return RC.GetStr("RES_TOK_44"); } }
		/// <summary>
		/// From here the pattern restarts with the 44 prefixes. RES_TOK_440 heads the 4400 to 4409
		/// run, RES_TOK_441 heads 4410 to 4419, and so on up to RES_TOK_448 ahead of 4480 to 4487.
		/// </summary>
		[NotNull] public static String RES_TOK_440 { get { return RC.GetStr("RES_TOK_440"); } }
		[NotNull] public static String RES_TOK_4400 { get { return RC.GetStr("RES_TOK_4400"); } }
		[NotNull] public static String RES_TOK_4401 { get { return RC.GetStr("RES_TOK_4401"); } }
		[NotNull] public static String RES_TOK_4402 { get { return RC.GetStr("RES_TOK_4402"); } }
		[NotNull] public static String RES_TOK_4403 { get { return RC.GetStr("RES_TOK_4403"); } }
		[NotNull] public static String RES_TOK_4404 { get { return RC.GetStr("RES_TOK_4404"); } }
		[NotNull] public static String RES_TOK_4405 { get { return RC.GetStr("RES_TOK_4405"); } }
		[NotNull] public static String RES_TOK_4406 { get { return RC.GetStr("RES_TOK_4406"); } }
		[NotNull] public static String RES_TOK_4407 { get { return RC.GetStr("RES_TOK_4407"); } }
		[NotNull] public static String RES_TOK_4408 { get { return RC.GetStr("RES_TOK_4408"); } }
		[NotNull] public static String RES_TOK_4409 { get { return RC.GetStr("RES_TOK_4409"); } }
		[NotNull] public static String RES_TOK_441 { get { return RC.GetStr("RES_TOK_441"); } }
		[NotNull] public static String RES_TOK_4410 { get { return RC.GetStr("RES_TOK_4410"); } }
		[NotNull] public static String RES_TOK_4411 { get { return RC.GetStr("RES_TOK_4411"); } }
		[NotNull] public static String RES_TOK_4412 { get { return RC.GetStr("RES_TOK_4412"); } }
		[NotNull] public static String RES_TOK_4413 { get { return RC.GetStr("RES_TOK_4413"); } }
		[NotNull] public static String RES_TOK_4414 { get { return RC.GetStr("RES_TOK_4414"); } }
		[NotNull] public static String RES_TOK_4415 { get { return RC.GetStr("RES_TOK_4415"); } }
		[NotNull] public static String RES_TOK_4416 { get { return RC.GetStr("RES_TOK_4416"); } }
		[NotNull] public static String RES_TOK_4417 { get { return RC.GetStr("RES_TOK_4417"); } }
		[NotNull] public static String RES_TOK_4418 { get { return RC.GetStr("RES_TOK_4418"); } }
		[NotNull] public static String RES_TOK_4419 { get { return RC.GetStr("RES_TOK_4419"); } }
		[NotNull] public static String RES_TOK_442 { get { return RC.GetStr("RES_TOK_442"); } }
		[NotNull] public static String RES_TOK_4420 { get { return RC.GetStr("RES_TOK_4420"); } }
		[NotNull] public static String RES_TOK_4421 { get { return RC.GetStr("RES_TOK_4421"); } }
		[NotNull] public static String RES_TOK_4422 { get { return RC.GetStr("RES_TOK_4422"); } }
		[NotNull] public static String RES_TOK_4423 { get { return RC.GetStr("RES_TOK_4423"); } }
		[NotNull] public static String RES_TOK_4424 { get { return RC.GetStr("RES_TOK_4424"); } }
		[NotNull] public static String RES_TOK_4425 { get { return RC.GetStr("RES_TOK_4425"); } }
		[NotNull] public static String RES_TOK_4426 { get { return RC.GetStr("RES_TOK_4426"); } }
		[NotNull] public static String RES_TOK_4427 { get { return RC.GetStr("RES_TOK_4427"); } }
		[NotNull] public static String RES_TOK_4428 { get { return RC.GetStr("RES_TOK_4428"); } }
		[NotNull] public static String RES_TOK_4429 { get { return RC.GetStr("RES_TOK_4429"); } }
		[NotNull] public static String RES_TOK_443 { get { return RC.GetStr("RES_TOK_443"); } }
		[NotNull] public static String RES_TOK_4430 { get { return RC.GetStr("RES_TOK_4430"); } }
		[NotNull] public static String RES_TOK_4431 { get { return RC.GetStr("RES_TOK_4431"); } }
		[NotNull] public static String RES_TOK_4432 { get { return RC.GetStr("RES_TOK_4432"); } }
		[NotNull] public static String RES_TOK_4433 { get { return RC.GetStr("RES_TOK_4433"); } }
		[NotNull] public static String RES_TOK_4434 { get { return RC.GetStr("RES_TOK_4434"); } }
		[NotNull] public static String RES_TOK_4435 { get { return RC.GetStr("RES_TOK_4435"); } }
		[NotNull] public static String RES_TOK_4436 { get { return RC.GetStr("RES_TOK_4436"); } }
		[NotNull] public static String RES_TOK_4437 { get { return RC.GetStr("RES_TOK_4437"); } }
		[NotNull] public static String RES_TOK_4438 { get { return RC.GetStr("RES_TOK_4438"); } }
		[NotNull] public static String RES_TOK_4439 { get { return RC.GetStr("RES_TOK_4439"); } }
		[NotNull] public static String RES_TOK_444 { get { return RC.GetStr("RES_TOK_444"); } }
		[NotNull] public static String RES_TOK_4440 { get { return RC.GetStr("RES_TOK_4440"); } }
		[NotNull] public static String RES_TOK_4441 { get { return RC.GetStr("RES_TOK_4441"); } }
		[NotNull] public static String RES_TOK_4442 { get { return RC.GetStr("RES_TOK_4442"); } }
		[NotNull] public static String RES_TOK_4443 { get { return RC.GetStr("RES_TOK_4443"); } }
		[NotNull] public static String RES_TOK_4444 { get { return RC.GetStr("RES_TOK_4444"); } }
		[NotNull] public static String RES_TOK_4445 { get { return RC.GetStr("RES_TOK_4445"); } }
		[NotNull] public static String RES_TOK_4446 { get { return RC.GetStr("RES_TOK_4446"); } }
		[NotNull] public static String RES_TOK_4447 { get { return RC.GetStr("RES_TOK_4447"); } }
		[NotNull] public static String RES_TOK_4448 { get { return RC.GetStr("RES_TOK_4448"); } }
		[NotNull] public static String RES_TOK_4449 { get { return RC.GetStr("RES_TOK_4449"); } }
		[NotNull] public static String RES_TOK_445 { get { return RC.GetStr("RES_TOK_445"); } }
		[NotNull] public static String RES_TOK_4450 { get { return RC.GetStr("RES_TOK_4450"); } }
		[NotNull] public static String RES_TOK_4451 { get { return RC.GetStr("RES_TOK_4451"); } }
		[NotNull] public static String RES_TOK_4452 { get { return RC.GetStr("RES_TOK_4452"); } }
		[NotNull] public static String RES_TOK_4453 { get { return RC.GetStr("RES_TOK_4453"); } }
		[NotNull] public static String RES_TOK_4454 { get { return RC.GetStr("RES_TOK_4454"); } }
		[NotNull] public static String RES_TOK_4455 { get { return RC.GetStr("RES_TOK_4455"); } }
		[NotNull] public static String RES_TOK_4456 { get { return RC.GetStr("RES_TOK_4456"); } }
		[NotNull] public static String RES_TOK_4457 { get { return RC.GetStr("RES_TOK_4457"); } }
		[NotNull] public static String RES_TOK_4458 { get { return RC.GetStr("RES_TOK_4458"); } }
		[NotNull] public static String RES_TOK_4459 { get { return RC.GetStr("RES_TOK_4459"); } }
		[NotNull] public static String RES_TOK_446 { get { return RC.GetStr("RES_TOK_446"); } }
		[NotNull] public static String RES_TOK_4460 { get { return RC.GetStr("RES_TOK_4460"); } }
		[NotNull] public static String RES_TOK_4461 { get { return RC.GetStr("RES_TOK_4461"); } }
		[NotNull] public static String RES_TOK_4462 { get { return RC.GetStr("RES_TOK_4462"); } }
		[NotNull] public static String RES_TOK_4463 { get { return RC.GetStr("RES_TOK_4463"); } }
		[NotNull] public static String RES_TOK_4464 { get { return RC.GetStr("RES_TOK_4464"); } }
		[NotNull] public static String RES_TOK_4465 { get { return RC.GetStr("RES_TOK_4465"); } }
		[NotNull] public static String RES_TOK_4466 { get { return RC.GetStr("RES_TOK_4466"); } }
		[NotNull] public static String RES_TOK_4467 { get { return RC.GetStr("RES_TOK_4467"); } }
		[NotNull] public static String RES_TOK_4468 { get { return RC.GetStr("RES_TOK_4468"); } }
		[NotNull] public static String RES_TOK_4469 { get { return RC.GetStr("RES_TOK_4469"); } }
		[NotNull] public static String RES_TOK_447 { get { return RC.GetStr("RES_TOK_447"); } }
		[NotNull] public static String RES_TOK_4470 { get { return RC.GetStr("RES_TOK_4470"); } }
		[NotNull] public static String RES_TOK_4471 { get { return RC.GetStr("RES_TOK_4471"); } }
		[NotNull] public static String RES_TOK_4472 { get { return RC.GetStr("RES_TOK_4472"); } }
		[NotNull] public static String RES_TOK_4473 { get { return RC.GetStr("RES_TOK_4473"); } }
		[NotNull] public static String RES_TOK_4474 { get { return RC.GetStr("RES_TOK_4474"); } }
		[NotNull] public static String RES_TOK_4475 { get { return RC.GetStr("RES_TOK_4475"); } }
		[NotNull] public static String RES_TOK_4476 { get { return RC.GetStr("RES_TOK_4476"); } }
		[NotNull] public static String RES_TOK_4477 { get { return RC.GetStr("RES_TOK_4477"); } }
		[NotNull] public static String RES_TOK_4478 { get { return RC.GetStr("RES_TOK_4478"); } }
		[NotNull] public static String RES_TOK_4479 { get { return RC.GetStr("RES_TOK_4479"); } }
		[NotNull] public static String RES_TOK_448 { get { return RC.GetStr("RES_TOK_448"); } }
		[NotNull] public static String RES_TOK_4480 { get { return RC.GetStr("RES_TOK_4480"); } }
		[NotNull] public static String RES_TOK_4481 { get { return RC.GetStr("RES_TOK_4481"); } }
		[NotNull] public static String RES_TOK_4482 { get { return RC.GetStr("RES_TOK_4482"); } }
		[NotNull] public static String RES_TOK_4483 { get { return RC.GetStr("RES_TOK_4483"); } }
		[NotNull] public static String RES_TOK_4484 { get { return RC.GetStr("RES_TOK_4484"); } }
		[NotNull] public static String RES_TOK_4485 { get { return RC.GetStr("RES_TOK_4485"); } }
		[NotNull] public static String RES_TOK_4486 { get { return RC.GetStr("RES_TOK_4486"); } }
		/// <summary>
		/// This is the last member in string order. A new key that sorts after RES_TOK_4487, such
		/// as RES_TOK_4488 or RES_TOK_449, would follow it. Any new property name must differ from
		/// every other member of RS across all of its partial declarations, because a duplicate
		/// member name in one class is a compile error.
		/// </summary>
		[NotNull] public static String RES_TOK_4487 { get { return RC.GetStr("RES_TOK_4487"); } }
	}
}
