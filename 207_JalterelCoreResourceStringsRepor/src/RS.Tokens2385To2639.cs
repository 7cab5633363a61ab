#pragma warning disable
namespace Jalterel.Core.ResourceStrings.Report
{
	using System;
	
	/// <summary>
	///     Accesses the String table being linked.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// The string literal is the only link between the property and its key, and the compiler
		/// does not check that the two match. Renaming the property leaves the old key in place,
		/// and editing the literal leaves the old name, so both should change together. There is no
		/// setter, so callers can only read the value, as RS.RES_TOK_2385.
		/// </summary>
		public static string RES_TOK_2385 => RC.GetStr("RES_TOK_2385");
		
		public static string RES_TOK_2386 => RC.GetStr("RES_TOK_2386");
		
		public static string RES_TOK_2387 => RC.GetStr("RES_TOK_2387");
		
		public static string RES_TOK_2388 => RC.GetStr("RES_TOK_2388");
		
		public static string RES_TOK_2389 => RC.GetStr("RES_TOK_2389");
		
		/// <summary>
		/// Members follow ordinal string order of their names, not numeric order. RES_TOK_2389
		/// comes before RES_TOK_239 because, after the shared RES_TOK_23, '8' sorts below '9'.
		/// RES_TOK_239 comes before RES_TOK_2390 because it is a prefix of that name, and the
		/// shorter string sorts first.
		/// </summary>
		public static string RES_TOK_239 => RC.GetStr("RES_TOK_239");
		
		public static string RES_TOK_2390 => RC.GetStr("RES_TOK_2390");
		
		public static string RES_TOK_2391 => RC.GetStr("RES_TOK_2391");
		
		public static string RES_TOK_2392 => RC.GetStr("RES_TOK_2392");
		
		public static string RES_TOK_2393 => RC.GetStr("RES_TOK_2393");
		
		public static string RES_TOK_2394 => RC.GetStr("RES_TOK_2394");
		
		public static string RES_TOK_2395 => RC.GetStr("RES_TOK_2395");
		
		public static string RES_TOK_2396 => RC.GetStr("RES_TOK_2396");
		
		public static string RES_TOK_2397 => RC.GetStr("RES_TOK_2397");
		
		public static string RES_TOK_2398 => RC.GetStr("RES_TOK_2398");
		
		public static string RES_TOK_2399 => RC.GetStr("RES_TOK_2399");
		
		/// <summary>
		/// The same rule places RES_TOK_24 here. Against RES_TOK_2399 the first difference is '3'
		/// versus '4', so 2399 comes first. RES_TOK_24 is then a prefix of RES_TOK_240, so it
		/// precedes that name, and RES_TOK_240 in turn precedes RES_TOK_2400.
		/// </summary>
		public static string RES_TOK_24 => RC.GetStr("RES_TOK_24");
		
		public static string RES_TOK_240 => RC.GetStr("RES_TOK_240");
		
		public static string RES_TOK_2400 => RC.GetStr("RES_TOK_2400");
		
		public static string RES_TOK_2401 => RC.GetStr("RES_TOK_2401");
		
		public static string RES_TOK_2402 => RC.GetStr("RES_TOK_2402");
		
		public static string RES_TOK_2403 => RC.GetStr("RES_TOK_2403");
		
		public static string RES_TOK_2404 => RC.GetStr("RES_TOK_2404");
		
		public static string RES_TOK_2405 => RC.GetStr("RES_TOK_2405");
		
		public static string RES_TOK_2406 => RC.GetStr("RES_TOK_2406");
		
		public static string RES_TOK_2407 => RC.GetStr("RES_TOK_2407");
		
		public static string RES_TOK_2408 => RC.GetStr("RES_TOK_2408");
		
		public static string RES_TOK_2409 => RC.GetStr("RES_TOK_2409");
		
		public static string RES_TOK_241 => RC.GetStr("RES_TOK_241");
		
		public static string RES_TOK_2410 => RC.GetStr("RES_TOK_2410");
		
		public static string RES_TOK_2411 => RC.GetStr("RES_TOK_2411");
		
		public static string RES_TOK_2412 => RC.GetStr("RES_TOK_2412");
		
		public static string RES_TOK_2413 => RC.GetStr("RES_TOK_2413");
		
		public static string RES_TOK_2414 => RC.GetStr("RES_TOK_2414");
		
		public static string RES_TOK_2415 => RC.GetStr("RES_TOK_2415");
		
		public static string RES_TOK_2416 => RC.GetStr("RES_TOK_2416");
		
		public static string RES_TOK_2417 => RC.GetStr("RES_TOK_2417");
		
		public static string RES_TOK_2418 => RC.GetStr("RES_TOK_2418");
		
		public static string RES_TOK_2419 => RC.GetStr("RES_TOK_2419");
		
		public static string RES_TOK_242 => RC.GetStr("RES_TOK_242");
		
		public static string RES_TOK_2420 => RC.GetStr("RES_TOK_2420");
		
		public static string RES_TOK_2421 => RC.GetStr("RES_TOK_2421");
		
		public static string RES_TOK_2422 => RC.GetStr("RES_TOK_2422");
		
		public static string RES_TOK_2423 => RC.GetStr("RES_TOK_2423");
		
		/// <summary>
		/// Declaration order has no effect on how C# resolves these members, since each is reached
		/// by name. Keeping the ordinal order only helps a reader find a name or spot where a new
		/// one belongs.
		/// </summary>
		public static string RES_TOK_2424 => RC.GetStr("RES_TOK_2424");
		
		public static string RES_TOK_2425 => RC.GetStr("RES_TOK_2425");
		
		public static string RES_TOK_2426 => RC.GetStr("RES_TOK_2426");
		
		public static string RES_TOK_2427 => RC.GetStr("RES_TOK_2427");
		
		public static string RES_TOK_2428 => RC.GetStr("RES_TOK_2428");
		
		public static string RES_TOK_2429 => RC.GetStr("RES_TOK_2429");
		
		public static string RES_TOK_243 => RC.GetStr("RES_TOK_243");
		
		public static string RES_TOK_2430 => RC.GetStr("RES_TOK_2430");
		
		public static string RES_TOK_2431 => RC.GetStr("RES_TOK_2431");
		
		public static string RES_TOK_2432 => RC.GetStr("RES_TOK_2432");
		
		public static string RES_TOK_2433 => RC.GetStr("RES_TOK_2433");
		
		public static string RES_TOK_2434 => RC.GetStr("RES_TOK_2434");
		
		public static string RES_TOK_2435 => RC.GetStr("RES_TOK_2435");
		
		public static string RES_TOK_2436 => RC.GetStr("RES_TOK_2436");
		
		public static string RES_TOK_2437 => RC.GetStr("RES_TOK_2437");
		
		public static string RES_TOK_2438 => RC.GetStr("RES_TOK_2438");
		
		public static string RES_TOK_2439 => RC.GetStr("RES_TOK_2439");
		
		public static string RES_TOK_244 => RC.GetStr("RES_TOK_244");
		
		public static string RES_TOK_2440 => RC.GetStr("RES_TOK_2440");
		
		public static string RES_TOK_2441 => RC.GetStr("RES_TOK_2441");
		
		public static string RES_TOK_2442 => RC.GetStr("RES_TOK_2442");
		
		public static string RES_TOK_2443 => RC.GetStr("RES_TOK_2443");
		
		public static string RES_TOK_2444 => RC.GetStr("RES_TOK_2444");
		
		public static string RES_TOK_2445 => RC.GetStr("RES_TOK_2445");
		
		public static string RES_TOK_2446 => RC.GetStr("RES_TOK_2446");
		
		public static string RES_TOK_2447 => RC.GetStr("RES_TOK_2447");
		
		public static string RES_TOK_2448 => RC.GetStr("RES_TOK_2448");
		
		public static string RES_TOK_2449 => RC.GetStr("RES_TOK_2449");
		
		public static string RES_TOK_245 => RC.GetStr("RES_TOK_245");
		
		public static string RES_TOK_2450 => RC.GetStr("RES_TOK_2450");
		
		/// <summary>
		/// A five-digit name sits among four-digit ones under the ordinal rule. RES_TOK_2450 is a
		/// prefix of RES_TOK_24500, so it comes first. RES_TOK_24500 then precedes RES_TOK_2451
		/// because, after RES_TOK_245, '0' sorts below '1'. Its key is still just its own literal,
		/// with nothing derived from its position.
		/// </summary>
		public static string RES_TOK_24500 => RC.GetStr("RES_TOK_24500");
		
		public static string RES_TOK_2451 => RC.GetStr("RES_TOK_2451");
		
		public static string RES_TOK_2452 => RC.GetStr("RES_TOK_2452");
		
		public static string RES_TOK_2453 => RC.GetStr("RES_TOK_2453");
		
		public static string RES_TOK_2454 => RC.GetStr("RES_TOK_2454");
		
		public static string RES_TOK_2455 => RC.GetStr("RES_TOK_2455");
		
		public static string RES_TOK_2456 => RC.GetStr("RES_TOK_2456");
		
		public static string RES_TOK_2457 => RC.GetStr("RES_TOK_2457");
		
		public static string RES_TOK_2458 => RC.GetStr("RES_TOK_2458");
		
		public static string RES_TOK_2459 => RC.GetStr("RES_TOK_2459");
		
		public static string RES_TOK_246 => RC.GetStr("RES_TOK_246");
		
		public static string RES_TOK_2460 => RC.GetStr("RES_TOK_2460");
		
		public static string RES_TOK_2461 => RC.GetStr("RES_TOK_2461");
		
		public static string RES_TOK_2462 => RC.GetStr("RES_TOK_2462");
		
		public static string RES_TOK_2463 => RC.GetStr("RES_TOK_2463");
		
		public static string RES_TOK_2464 => RC.GetStr("RES_TOK_2464");
		
		public static string RES_TOK_2465 => RC.GetStr("RES_TOK_2465");
		
		public static string RES_TOK_2466 => RC.GetStr("RES_TOK_2466");
		
		public static string RES_TOK_2467 => RC.GetStr("RES_TOK_2467");
		
		public static string RES_TOK_2468 => RC.GetStr("RES_TOK_2468");
		
		public static string RES_TOK_2469 => RC.GetStr("RES_TOK_2469");
		
		public static string RES_TOK_247 => RC.GetStr("RES_TOK_247");
		
		public static string RES_TOK_2470 => RC.GetStr("RES_TOK_2470");
		
		public static string RES_TOK_2471 => RC.GetStr("RES_TOK_2471");
		
		public static string RES_TOK_2472 => RC.GetStr("RES_TOK_2472");
		
		public static string RES_TOK_2473 => RC.GetStr("RES_TOK_2473");
		
		public static string RES_TOK_2474 => RC.GetStr("RES_TOK_2474");
		
		public static string RES_TOK_2475 => RC.GetStr("RES_TOK_2475");
		
		public static string RES_TOK_2476 => RC.GetStr("RES_TOK_2476");
		
		public static string RES_TOK_2477 => RC.GetStr("RES_TOK_2477");
		
		public static string RES_TOK_2478 => RC.GetStr("RES_TOK_2478");
		
		public static string RES_TOK_2479 => RC.GetStr("RES_TOK_2479");
		
		public static string RES_TOK_248 => RC.GetStr("RES_TOK_248");
		
		public static string RES_TOK_2480 => RC.GetStr("RES_TOK_2480");
		
		public static string RES_TOK_2481 => RC.GetStr("RES_TOK_2481");
		
		public static string RES_TOK_2482 => RC.GetStr("RES_TOK_2482");
		
		public static string RES_TOK_2483 => RC.GetStr("RES_TOK_2483");
		
		public static string RES_TOK_2484 => RC.GetStr("RES_TOK_2484");
		
		public static string RES_TOK_2485 => RC.GetStr("RES_TOK_2485");
		
		public static string RES_TOK_2486 => RC.GetStr("RES_TOK_2486");
		
		public static string RES_TOK_2487 => RC.GetStr("RES_TOK_2487");
		
		public static string RES_TOK_2488 => RC.GetStr("RES_TOK_2488");
		
		public static string RES_TOK_2489 => RC.GetStr("RES_TOK_2489");
		
		public static string RES_TOK_249 => RC.GetStr("RES_TOK_249");
		
		public static string RES_TOK_2490 => RC.GetStr("RES_TOK_2490");
		
		public static string RES_TOK_2491 => RC.GetStr("RES_TOK_2491");
		
		public static string RES_TOK_2492 => RC.GetStr("RES_TOK_2492");
		
		public static string RES_TOK_2493 => RC.GetStr("RES_TOK_2493");
		
		public static string RES_TOK_2494 => RC.GetStr("RES_TOK_2494");
		
		public static string RES_TOK_2495 => RC.GetStr("RES_TOK_2495");
		
		public static string RES_TOK_2496 => RC.GetStr("RES_TOK_2496");
		
		public static string RES_TOK_2497 => RC.GetStr("RES_TOK_2497");
		
		public static string RES_TOK_2498 => RC.GetStr("RES_TOK_2498");
		
		public static string RES_TOK_2499 => RC.GetStr("RES_TOK_2499");
		
		/// <summary>
		/// RES_TOK_25 and RES_TOK_250 follow RES_TOK_2499 for the same prefix reason as RES_TOK_24
		/// above. A maintainer inserting a new member can apply that comparison character by
		/// character to find its slot.
		/// </summary>
		public static string RES_TOK_25 => RC.GetStr("RES_TOK_25");
		
		public static string RES_TOK_250 => RC.GetStr("RES_TOK_250");
		
		public static string RES_TOK_2500 => RC.GetStr("RES_TOK_2500");
		
		public static string RES_TOK_2501 => RC.GetStr("RES_TOK_2501");
		
		public static string RES_TOK_2502 => RC.GetStr("RES_TOK_2502");
		
		public static string RES_TOK_2503 => RC.GetStr("RES_TOK_2503");
		
		public static string RES_TOK_2504 => RC.GetStr("RES_TOK_2504");
		
		public static string RES_TOK_2505 => RC.GetStr("RES_TOK_2505");
		
		public static string RES_TOK_2506 => RC.GetStr("RES_TOK_2506");
		
		public static string RES_TOK_2507 => RC.GetStr("RES_TOK_2507");
		
		public static string RES_TOK_2508 => RC.GetStr("RES_TOK_2508");
		
		public static string RES_TOK_2509 => RC.GetStr("RES_TOK_2509");
		
		public static string RES_TOK_251 => RC.GetStr("RES_TOK_251");
		
		public static string RES_TOK_2510 => RC.GetStr("RES_TOK_2510");
		
		public static string RES_TOK_2511 => RC.GetStr("RES_TOK_2511");
		
		public static string RES_TOK_2512 => RC.GetStr("RES_TOK_2512");
		
		public static string RES_TOK_2513 => RC.GetStr("RES_TOK_2513");
		
		public static string RES_TOK_2514 => RC.GetStr("RES_TOK_2514");
		
		public static string RES_TOK_2515 => RC.GetStr("RES_TOK_2515");
		
		public static string RES_TOK_2516 => RC.GetStr("RES_TOK_2516");
		
		public static string RES_TOK_2517 => RC.GetStr("RES_TOK_2517");
		
		public static string RES_TOK_2518 => RC.GetStr("RES_TOK_2518");
		
		public static string RES_TOK_2519 => RC.GetStr("RES_TOK_2519");
		
		public static string RES_TOK_252 => RC.GetStr("RES_TOK_252");
		
		public static string RES_TOK_2520 => RC.GetStr("RES_TOK_2520");
		
		public static string RES_TOK_2521 => RC.GetStr("RES_TOK_2521");
		
		public static string RES_TOK_2522 => RC.GetStr("RES_TOK_2522");
		
		public static string RES_TOK_2523 => RC.GetStr("RES_TOK_2523");
		
		public static string RES_TOK_2524 => RC.GetStr("RES_TOK_2524");
		
		public static string RES_TOK_2525 => RC.GetStr("RES_TOK_2525");
		
		public static string RES_TOK_2526 => RC.GetStr("RES_TOK_2526");
		
		public static string RES_TOK_2527 => RC.GetStr("RES_TOK_2527");
		
		public static string RES_TOK_2528 => RC.GetStr("RES_TOK_2528");
		
		public static string RES_TOK_2529 => RC.GetStr("RES_TOK_2529");
		
		/// <summary>
		/// Reading a property inside a loop calls RC.GetStr once per iteration, because nothing in
		/// this class stores the returned string. A caller that needs one stable value across many
		/// uses has to hold it in its own variable.
		/// </summary>
		public static string RES_TOK_253 => RC.GetStr("RES_TOK_253");
		
		public static string RES_TOK_2530 => RC.GetStr("RES_TOK_2530");
		
		public static string RES_TOK_2531 => RC.GetStr("RES_TOK_2531");
		
		public static string RES_TOK_2532 => RC.GetStr("RES_TOK_2532");
		
		public static string RES_TOK_2533 => RC.GetStr("RES_TOK_2533");
		
		public static string RES_TOK_2534 => RC.GetStr("RES_TOK_2534");
		
		public static string RES_TOK_2535 => RC.GetStr("RES_TOK_2535");
		
		public static string RES_TOK_2536 => RC.GetStr("RES_TOK_2536");
		
		public static string RES_TOK_2537 => RC.GetStr("RES_TOK_2537");
		
		public static string RES_TOK_2538 => RC.GetStr("RES_TOK_2538");
		
		public static string RES_TOK_2539 => RC.GetStr("RES_TOK_2539");
		
		public static string RES_TOK_254 => RC.GetStr("RES_TOK_254");
		
		public static string RES_TOK_2540 => RC.GetStr("RES_TOK_2540");
		
		public static string RES_TOK_2541 => RC.GetStr("RES_TOK_2541");
		
		public static string RES_TOK_2542 => RC.GetStr("RES_TOK_2542");
		
		public static string RES_TOK_2543 => RC.GetStr("RES_TOK_2543");
		
		public static string RES_TOK_2544 => RC.GetStr("RES_TOK_2544");
		
		public static string RES_TOK_2545 => RC.GetStr("RES_TOK_2545");
		
		public static string RES_TOK_2546 => RC.GetStr("RES_TOK_2546");
		
		public static string RES_TOK_2547 => RC.GetStr("RES_TOK_2547");
		
		public static string RES_TOK_2548 => RC.GetStr("RES_TOK_2548");
		
		public static string RES_TOK_2549 => RC.GetStr("RES_TOK_2549");
		
		public static string RES_TOK_255 => RC.GetStr("RES_TOK_255");
		
		public static string RES_TOK_2550 => RC.GetStr("RES_TOK_2550");
		
		public static string RES_TOK_2551 => RC.GetStr("RES_TOK_2551");
		
		public static string RES_TOK_2552 => RC.GetStr("RES_TOK_2552");
		
		public static string RES_TOK_2553 => RC.GetStr("RES_TOK_2553");
		
		public static string RES_TOK_2554 => RC.GetStr("RES_TOK_2554");
		
		public static string RES_TOK_2555 => RC.GetStr("RES_TOK_2555");
		
		public static string RES_TOK_2556 => RC.GetStr("RES_TOK_2556");
		
		public static string RES_TOK_2557 => RC.GetStr("RES_TOK_2557");
		
		public static string RES_TOK_2558 => RC.GetStr("RES_TOK_2558");
		
		public static string RES_TOK_2559 => RC.GetStr("RES_TOK_2559");
		
		public static string RES_TOK_256 => RC.GetStr("RES_TOK_256");
		
		public static string RES_TOK_2560 => RC.GetStr("RES_TOK_2560");
		
		public static string RES_TOK_2561 => RC.GetStr("RES_TOK_2561");
		
		public static string RES_TOK_2562 => RC.GetStr("RES_TOK_2562");
		
		public static string RES_TOK_2563 => RC.GetStr("RES_TOK_2563");
		
		public static string RES_TOK_2564 => RC.GetStr("RES_TOK_2564");
		
		public static string RES_TOK_2565 => RC.GetStr("RES_TOK_2565");
		
		public static string RES_TOK_2566 => RC.GetStr("RES_TOK_2566");
		
		public static string RES_TOK_2567 => RC.GetStr("RES_TOK_2567");
		
		public static string RES_TOK_2568 => RC.GetStr("RES_TOK_2568");
		
		public static string RES_TOK_2569 => RC.GetStr("RES_TOK_2569");
		
		public static string RES_TOK_257 => RC.GetStr("RES_TOK_257");
		
		public static string RES_TOK_2570 => RC.GetStr("RES_TOK_2570");
		
		public static string RES_TOK_2571 => RC.GetStr("RES_TOK_2571");
		
		public static string RES_TOK_2572 => RC.GetStr("RES_TOK_2572");
		
		public static string RES_TOK_2573 => RC.GetStr("RES_TOK_2573");
		
		public static string RES_TOK_2574 => RC.GetStr("RES_TOK_2574");
		
		public static string RES_TOK_2575 => RC.GetStr("RES_TOK_2575");
		
		public static string RES_TOK_2576 => RC.GetStr("RES_TOK_2576");
		
		public static string RES_TOK_2577 => RC.GetStr("RES_TOK_2577");
		
		public static string RES_TOK_2578 => RC.GetStr("RES_TOK_2578");
		
		public static string RES_TOK_2579 => RC.GetStr("RES_TOK_2579");
		
		public static string RES_TOK_258 => RC.GetStr("RES_TOK_258");
		
		public static string RES_TOK_2580 => RC.GetStr("RES_TOK_2580");
		
		public static string RES_TOK_2581 => RC.GetStr("RES_TOK_2581");
		
		public static string RES_TOK_2582 => RC.GetStr("RES_TOK_2582");
		
		public static string RES_TOK_2583 => RC.GetStr("RES_TOK_2583");
		
		public static string RES_TOK_2584 => RC.GetStr("RES_TOK_2584");
		
		public static string RES_TOK_2585 => RC.GetStr("RES_TOK_2585");
		
		public static string RES_TOK_2586 => RC.GetStr("RES_TOK_2586");
		
		public static string RES_TOK_2587 => RC.GetStr("RES_TOK_2587");
		
		public static string RES_TOK_2588 => RC.GetStr("RES_TOK_2588");
		
		public static string RES_TOK_2589 => RC.GetStr("RES_TOK_2589");
		
		public static string RES_TOK_259 => RC.GetStr("RES_TOK_259");
		
		public static string RES_TOK_2590 => RC.GetStr("RES_TOK_2590");
		
		public static string RES_TOK_2591 => RC.GetStr("RES_TOK_2591");
		
		public static string RES_TOK_2592 => RC.GetStr("RES_TOK_2592");
		
		public static string RES_TOK_2593 => RC.GetStr("RES_TOK_2593");
		
		public static string RES_TOK_2594 => RC.GetStr("RES_TOK_2594");
		
		public static string RES_TOK_2595 => RC.GetStr("RES_TOK_2595");
		
		public static string RES_TOK_2596 => RC.GetStr("RES_TOK_2596");
		
		public static string RES_TOK_2597 => RC.GetStr("RES_TOK_2597");
		
		public static string RES_TOK_2598 => RC.GetStr("RES_TOK_2598");
		
		public static string RES_TOK_2599 => RC.GetStr("RES_TOK_2599");
		
		/// <summary>
		/// RES_TOK_26 and RES_TOK_260 follow RES_TOK_2599, mirroring the placement of RES_TOK_24
		/// and RES_TOK_25 earlier in the file.
		/// </summary>
		public static string RES_TOK_26 => RC.GetStr("RES_TOK_26");
		
		public static string RES_TOK_260 => RC.GetStr("RES_TOK_260");
		
		public static string RES_TOK_2600 => RC.GetStr("RES_TOK_2600");
		
		public static string RES_TOK_2601 => RC.GetStr("RES_TOK_2601");
		
		public static string RES_TOK_2602 => RC.GetStr("RES_TOK_2602");
		
		public static string RES_TOK_2603 => RC.GetStr("RES_TOK_2603");
		
		public static string RES_TOK_2604 => RC.GetStr("RES_TOK_2604");
		
		public static string RES_TOK_2605 => RC.GetStr("RES_TOK_2605");
		
		public static string RES_TOK_2606 => RC.GetStr("RES_TOK_2606");
		
		public static string RES_TOK_2607 => RC.GetStr("RES_TOK_2607");
		
		public static string RES_TOK_2608 => RC.GetStr("RES_TOK_2608");
		
		public static string RES_TOK_2609 => RC.GetStr("RES_TOK_2609");
		
		public static string RES_TOK_261 => RC.GetStr("RES_TOK_261");
		
		public static string RES_TOK_2610 => RC.GetStr("RES_TOK_2610");
		
		public static string RES_TOK_2611 => RC.GetStr("RES_TOK_2611");
		
		public static string RES_TOK_2612 => RC.GetStr("RES_TOK_2612");
		
		public static string RES_TOK_2613 => RC.GetStr("RES_TOK_2613");
		
		public static string RES_TOK_2614 => RC.GetStr("RES_TOK_2614");
		
		public static string RES_TOK_2615 => RC.GetStr("RES_TOK_2615");
		
		public static string RES_TOK_2616 => RC.GetStr("RES_TOK_2616");
		
		public static string RES_TOK_2617 => RC.GetStr("RES_TOK_2617");
		
		public static string RES_TOK_2618 => RC.GetStr("RES_TOK_2618");
		
		public static string RES_TOK_2619 => RC.GetStr("RES_TOK_2619");
		
		public static string RES_TOK_262 => RC.GetStr("RES_TOK_262");
		
		public static string RES_TOK_2620 => RC.GetStr("RES_TOK_2620");
		
		public static string RES_TOK_2621 => RC.GetStr("RES_TOK_2621");
		
		public static string RES_TOK_2622 => RC.GetStr("RES_TOK_2622");
		
		public static string RES_TOK_2623 => RC.GetStr("RES_TOK_2623");
		
		public static string RES_TOK_2624 => RC.GetStr("RES_TOK_2624");
		
		public static string RES_TOK_2625 => RC.GetStr("RES_TOK_2625");
		
		/// <summary>
		/// Each member is an independent forwarding call, so adding, removing or reordering one
		/// never changes what another returns. Only the literal inside a member decides which key
		/// that member passes.
		/// </summary>
		public static string RES_TOK_2627 => RC.GetStr("RES_TOK_2627");
		
		public static string RES_TOK_2628 => RC.GetStr("RES_TOK_2628");
		
		public static string RES_TOK_2629 => RC.GetStr("RES_TOK_2629");
		
		public static string RES_TOK_263 => RC.GetStr("RES_TOK_263");
		
		public static string RES_TOK_2630 => RC.GetStr("RES_TOK_2630");
		
		public static string RES_TOK_2631 => RC.GetStr("RES_TOK_2631");
		
		public static string RES_TOK_2632 => RC.GetStr("RES_TOK_2632");
		
		public static string RES_TOK_2633 => RC.GetStr("RES_TOK_2633");
		
		public static string RES_TOK_2634 => RC.GetStr("RES_TOK_2634");
		
		public static string RES_TOK_2635 => RC.GetStr("RES_TOK_2635");
		
		public static string RES_TOK_2636 => RC.GetStr("RES_TOK_2636");
		
		public static string RES_TOK_2637 => RC.GetStr("RES_TOK_2637");
		
		public static string RES_TOK_2638 => RC.GetStr("RES_TOK_2638");
		
		/// <summary>
		/// Like every member above, this one returns exactly what RC.GetStr yields for its key.
		/// Whatever that call produces for a key it has no entry for, whether null, an empty string
		/// or an exception, reaches the caller unchanged, because this file adds no fallback or
		/// check.
		/// </summary>
		public static string RES_TOK_2639 => RC.GetStr("RES_TOK_2639");
	}
}
