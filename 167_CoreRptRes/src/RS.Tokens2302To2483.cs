/*
 * Exposes read-only static string properties on RS. Each one passes its own name as a string key
 * to RC.GetStr and returns whatever that call gives back. No field stores the result, so every
 * read makes a fresh call and reflects what RC.GetStr returns at that moment, not at first use.
 * The properties share no state and need no call order. Their only coupling is that each key
 * literal must spell its property name exactly. Entries follow the ordinal string order of their
 * names, which is why three-digit and two-digit names appear among the four-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// Every property here carries [NotNull], declaring to callers and analyzers that the
        /// string result is non-null. The key literal is the property name written out in full, so
        /// renaming only the property or only the literal makes the property pass a key that no
        /// longer matches its name. The compiler reports no error in that case, because the literal
        /// is just a string.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2302 { get { return RC.GetStr("RES_TOK_2302"); } }
        [NotNull]
        public static string RES_TOK_2303 { get { return RC.GetStr("RES_TOK_2303"); } }
        [NotNull]
        public static string RES_TOK_2304 { get { return RC.GetStr("RES_TOK_2304"); } }
        [NotNull]
        public static string RES_TOK_2305 { get { return RC.GetStr("RES_TOK_2305"); } }
        [NotNull]
        public static string RES_TOK_2306 { get { return RC.GetStr("RES_TOK_2306"); } }
        [NotNull]
        public static string RES_TOK_2307 { get { return RC.GetStr("RES_TOK_2307"); } }
        [NotNull]
        public static string RES_TOK_2308 { get { return RC.GetStr("RES_TOK_2308"); } }
        [NotNull]
        public static string RES_TOK_2309 { get { return RC.GetStr("RES_TOK_2309"); } }
        /// <summary>
        /// RES_TOK_231 sits between RES_TOK_2309 and RES_TOK_2310 because names compare character
        /// by character. Against 2309, the digits 230 and 231 differ at the third digit, and 0
        /// sorts before 1. Against 2310, the shorter name is a prefix of the longer one, so it
        /// comes first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_231 { get { return RC.GetStr("RES_TOK_231"); } }
        [NotNull]
        public static string RES_TOK_2310 { get { return RC.GetStr("RES_TOK_2310"); } }
        [NotNull]
        public static string RES_TOK_2311 { get { return RC.GetStr("RES_TOK_2311"); } }
        [NotNull]
        public static string RES_TOK_2312 { get { return RC.GetStr("RES_TOK_2312"); } }
        [NotNull]
        public static string RES_TOK_2313 { get { return RC.GetStr("RES_TOK_2313"); } }
        [NotNull]
        public static string RES_TOK_2314 { get { return RC.GetStr("RES_TOK_2314"); } }
        [NotNull]
        public static string RES_TOK_2315 { get { return RC.GetStr("RES_TOK_2315"); } }
        [NotNull]
        public static string RES_TOK_2316 { get { return RC.GetStr("RES_TOK_2316"); } }
        [NotNull]
        public static string RES_TOK_2317 { get { return RC.GetStr("RES_TOK_2317"); } }
        [NotNull]
        public static string RES_TOK_2318 { get { return RC.GetStr("RES_TOK_2318"); } }
        [NotNull]
        public static string RES_TOK_2319 { get { return RC.GetStr("RES_TOK_2319"); } }
        /// <summary>
        /// RES_TOK_232 follows RES_TOK_2319 for the same reason: after the shared 23, the next
        /// digits are 1 and 2, and 1 sorts first regardless of how many digits follow.
        /// </summary>
        [NotNull]
        public static string RES_TOK_232 { get { return RC.GetStr("RES_TOK_232"); } }
        [NotNull]
        public static string RES_TOK_2320 { get { return RC.GetStr("RES_TOK_2320"); } }
        [NotNull]
        public static string RES_TOK_2321 { get { return RC.GetStr("RES_TOK_2321"); } }
        [NotNull]
        public static string RES_TOK_2322 { get { return RC.GetStr("RES_TOK_2322"); } }
        [NotNull]
        public static string RES_TOK_2323 { get { return RC.GetStr("RES_TOK_2323"); } }
        [NotNull]
        public static string RES_TOK_2324 { get { return RC.GetStr("RES_TOK_2324"); } }
        [NotNull]
        public static string RES_TOK_2325 { get { return RC.GetStr("RES_TOK_2325"); } }
        [NotNull]
        public static string RES_TOK_2326 { get { return RC.GetStr("RES_TOK_2326"); } }
        [NotNull]
        public static string RES_TOK_2327 { get { return RC.GetStr("RES_TOK_2327"); } }
        [NotNull]
        public static string RES_TOK_2328 { get { return RC.GetStr("RES_TOK_2328"); } }
        [NotNull]
        public static string RES_TOK_2329 { get { return RC.GetStr("RES_TOK_2329"); } }
        /// <summary>
        /// RES_TOK_233 comes after RES_TOK_2329 and before RES_TOK_2330. The same pattern repeats
        /// for each three-digit name from 231 up to 239, each placed just ahead of the four-digit
        /// block that shares its prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_233 { get { return RC.GetStr("RES_TOK_233"); } }
        [NotNull]
        public static string RES_TOK_2330 { get { return RC.GetStr("RES_TOK_2330"); } }
        [NotNull]
        public static string RES_TOK_2331 { get { return RC.GetStr("RES_TOK_2331"); } }
        [NotNull]
        public static string RES_TOK_2332 { get { return RC.GetStr("RES_TOK_2332"); } }
        [NotNull]
        public static string RES_TOK_2333 { get { return RC.GetStr("RES_TOK_2333"); } }
        [NotNull]
        public static string RES_TOK_2334 { get { return RC.GetStr("RES_TOK_2334"); } }
        [NotNull]
        public static string RES_TOK_2335 { get { return RC.GetStr("RES_TOK_2335"); } }
        [NotNull]
        public static string RES_TOK_2336 { get { return RC.GetStr("RES_TOK_2336"); } }
        [NotNull]
        public static string RES_TOK_2337 { get { return RC.GetStr("RES_TOK_2337"); } }
        [NotNull]
        public static string RES_TOK_2338 { get { return RC.GetStr("RES_TOK_2338"); } }
        [NotNull]
        public static string RES_TOK_2339 { get { return RC.GetStr("RES_TOK_2339"); } }
        [NotNull]
        public static string RES_TOK_234 { get { return RC.GetStr("RES_TOK_234"); } }
        [NotNull]
        public static string RES_TOK_2340 { get { return RC.GetStr("RES_TOK_2340"); } }
        [NotNull]
        public static string RES_TOK_2341 { get { return RC.GetStr("RES_TOK_2341"); } }
        [NotNull]
        public static string RES_TOK_2342 { get { return RC.GetStr("RES_TOK_2342"); } }
        [NotNull]
        public static string RES_TOK_2343 { get { return RC.GetStr("RES_TOK_2343"); } }
        [NotNull]
        public static string RES_TOK_2344 { get { return RC.GetStr("RES_TOK_2344"); } }
        [NotNull]
        public static string RES_TOK_2345 { get { return RC.GetStr("RES_TOK_2345"); } }
        [NotNull]
        public static string RES_TOK_2346 { get { return RC.GetStr("RES_TOK_2346"); } }
        [NotNull]
        public static string RES_TOK_2347 { get { return RC.GetStr("RES_TOK_2347"); } }
        [NotNull]
        public static string RES_TOK_2348 { get { return RC.GetStr("RES_TOK_2348"); } }
        [NotNull]
        public static string RES_TOK_2349 { get { return RC.GetStr("RES_TOK_2349"); } }
        [NotNull]
        public static string RES_TOK_235 { get { return RC.GetStr("RES_TOK_235"); } }
        [NotNull]
        public static string RES_TOK_2350 { get { return RC.GetStr("RES_TOK_2350"); } }
        [NotNull]
        public static string RES_TOK_2351 { get { return RC.GetStr("RES_TOK_2351"); } }
        [NotNull]
        public static string RES_TOK_2352 { get { return RC.GetStr("RES_TOK_2352"); } }
        [NotNull]
        public static string RES_TOK_2353 { get { return RC.GetStr("RES_TOK_2353"); } }
        [NotNull]
        public static string RES_TOK_2354 { get { return RC.GetStr("RES_TOK_2354"); } }
        [NotNull]
        public static string RES_TOK_2355 { get { return RC.GetStr("RES_TOK_2355"); } }
        [NotNull]
        public static string RES_TOK_2356 { get { return RC.GetStr("RES_TOK_2356"); } }
        [NotNull]
        public static string RES_TOK_2357 { get { return RC.GetStr("RES_TOK_2357"); } }
        [NotNull]
        public static string RES_TOK_2358 { get { return RC.GetStr("RES_TOK_2358"); } }
        [NotNull]
        public static string RES_TOK_2359 { get { return RC.GetStr("RES_TOK_2359"); } }
        [NotNull]
        public static string RES_TOK_236 { get { return RC.GetStr("RES_TOK_236"); } }
        [NotNull]
        public static string RES_TOK_2360 { get { return RC.GetStr("RES_TOK_2360"); } }
        [NotNull]
        public static string RES_TOK_2361 { get { return RC.GetStr("RES_TOK_2361"); } }
        [NotNull]
        public static string RES_TOK_2362 { get { return RC.GetStr("RES_TOK_2362"); } }
        [NotNull]
        public static string RES_TOK_2363 { get { return RC.GetStr("RES_TOK_2363"); } }
        [NotNull]
        public static string RES_TOK_2364 { get { return RC.GetStr("RES_TOK_2364"); } }
        [NotNull]
        public static string RES_TOK_2365 { get { return RC.GetStr("RES_TOK_2365"); } }
        [NotNull]
        public static string RES_TOK_2366 { get { return RC.GetStr("RES_TOK_2366"); } }
        [NotNull]
        public static string RES_TOK_2367 { get { return RC.GetStr("RES_TOK_2367"); } }
        [NotNull]
        public static string RES_TOK_2368 { get { return RC.GetStr("RES_TOK_2368"); } }
        [NotNull]
        public static string RES_TOK_2369 { get { return RC.GetStr("RES_TOK_2369"); } }
        [NotNull]
        public static string RES_TOK_237 { get { return RC.GetStr("RES_TOK_237"); } }
        [NotNull]
        public static string RES_TOK_2370 { get { return RC.GetStr("RES_TOK_2370"); } }
        [NotNull]
        public static string RES_TOK_2371 { get { return RC.GetStr("RES_TOK_2371"); } }
        [NotNull]
        public static string RES_TOK_2372 { get { return RC.GetStr("RES_TOK_2372"); } }
        [NotNull]
        public static string RES_TOK_2373 { get { return RC.GetStr("RES_TOK_2373"); } }
        [NotNull]
        public static string RES_TOK_2374 { get { return RC.GetStr("RES_TOK_2374"); } }
        [NotNull]
        public static string RES_TOK_2375 { get { return RC.GetStr("RES_TOK_2375"); } }
        [NotNull]
        public static string RES_TOK_2376 { get { return RC.GetStr("RES_TOK_2376"); } }
        [NotNull]
        public static string RES_TOK_2377 { get { return RC.GetStr("RES_TOK_2377"); } }
        [NotNull]
        public static string RES_TOK_2378 { get { return RC.GetStr("RES_TOK_2378"); } }
        [NotNull]
        public static string RES_TOK_2379 { get { return RC.GetStr("RES_TOK_2379"); } }
        [NotNull]
        public static string RES_TOK_238 { get { return RC.GetStr("RES_TOK_238"); } }
        [NotNull]
        public static string RES_TOK_2380 { get { return RC.GetStr("RES_TOK_2380"); } }
        [NotNull]
        public static string RES_TOK_2381 { get { return RC.GetStr("RES_TOK_2381"); } }
        [NotNull]
        public static string RES_TOK_2382 { get { return RC.GetStr("RES_TOK_2382"); } }
        [NotNull]
        public static string RES_TOK_2383 { get { return RC.GetStr("RES_TOK_2383"); } }
        [NotNull]
        public static string RES_TOK_2384 { get { return RC.GetStr("RES_TOK_2384"); } }
        [NotNull]
        public static string RES_TOK_2385 { get { return RC.GetStr("RES_TOK_2385"); } }
        [NotNull]
        public static string RES_TOK_2386 { get { return RC.GetStr("RES_TOK_2386"); } }
        [NotNull]
        public static string RES_TOK_2387 { get { return RC.GetStr("RES_TOK_2387"); } }
        [NotNull]
        public static string RES_TOK_2388 { get { return RC.GetStr("RES_TOK_2388"); } }
        [NotNull]
        public static string RES_TOK_2389 { get { return RC.GetStr("RES_TOK_2389"); } }
        [NotNull]
        public static string RES_TOK_239 { get { return RC.GetStr("RES_TOK_239"); } }
        [NotNull]
        public static string RES_TOK_2390 { get { return RC.GetStr("RES_TOK_2390"); } }
        [NotNull]
        public static string RES_TOK_2391 { get { return RC.GetStr("RES_TOK_2391"); } }
        [NotNull]
        public static string RES_TOK_2392 { get { return RC.GetStr("RES_TOK_2392"); } }
        [NotNull]
        public static string RES_TOK_2393 { get { return RC.GetStr("RES_TOK_2393"); } }
        [NotNull]
        public static string RES_TOK_2394 { get { return RC.GetStr("RES_TOK_2394"); } }
        [NotNull]
        public static string RES_TOK_2395 { get { return RC.GetStr("RES_TOK_2395"); } }
        [NotNull]
        public static string RES_TOK_2396 { get { return RC.GetStr("RES_TOK_2396"); } }
        [NotNull]
        public static string RES_TOK_2397 { get { return RC.GetStr("RES_TOK_2397"); } }
        [NotNull]
        public static string RES_TOK_2398 { get { return RC.GetStr("RES_TOK_2398"); } }
        [NotNull]
        public static string RES_TOK_2399 { get { return RC.GetStr("RES_TOK_2399"); } }
        /// <summary>
        /// RES_TOK_24 follows RES_TOK_2399 because the digit after the leading 2 is 3 in one name
        /// and 4 in the other. It precedes RES_TOK_240 because it is a prefix of that name, so the
        /// two-digit entry lands at the break between the 23xx and 24xx blocks.
        /// </summary>
        [NotNull]
        public static string RES_TOK_24 { get { return RC.GetStr("RES_TOK_24"); } }
        /// <summary>
        /// RES_TOK_240 sits between RES_TOK_24 and RES_TOK_2400. It is longer than the first and a
        /// prefix of the second, matching how RES_TOK_231 opened the 231x block.
        /// </summary>
        [NotNull]
        public static string RES_TOK_240 { get { return RC.GetStr("RES_TOK_240"); } }
        [NotNull]
        public static string RES_TOK_2400 { get { return RC.GetStr("RES_TOK_2400"); } }
        [NotNull]
        public static string RES_TOK_2401 { get { return RC.GetStr("RES_TOK_2401"); } }
        [NotNull]
        public static string RES_TOK_2402 { get { return RC.GetStr("RES_TOK_2402"); } }
        [NotNull]
        public static string RES_TOK_2403 { get { return RC.GetStr("RES_TOK_2403"); } }
        [NotNull]
        public static string RES_TOK_2404 { get { return RC.GetStr("RES_TOK_2404"); } }
        [NotNull]
        public static string RES_TOK_2405 { get { return RC.GetStr("RES_TOK_2405"); } }
        [NotNull]
        public static string RES_TOK_2406 { get { return RC.GetStr("RES_TOK_2406"); } }
        [NotNull]
        public static string RES_TOK_2407 { get { return RC.GetStr("RES_TOK_2407"); } }
        [NotNull]
        public static string RES_TOK_2408 { get { return RC.GetStr("RES_TOK_2408"); } }
        [NotNull]
        public static string RES_TOK_2409 { get { return RC.GetStr("RES_TOK_2409"); } }
        /// <summary>
        /// RES_TOK_241 is again placed after RES_TOK_2409, since 240 and 241 differ at the last
        /// shared digit. This pattern continues through RES_TOK_248 below.
        /// </summary>
        [NotNull]
        public static string RES_TOK_241 { get { return RC.GetStr("RES_TOK_241"); } }
        [NotNull]
        public static string RES_TOK_2410 { get { return RC.GetStr("RES_TOK_2410"); } }
        [NotNull]
        public static string RES_TOK_2411 { get { return RC.GetStr("RES_TOK_2411"); } }
        [NotNull]
        public static string RES_TOK_2412 { get { return RC.GetStr("RES_TOK_2412"); } }
        [NotNull]
        public static string RES_TOK_2413 { get { return RC.GetStr("RES_TOK_2413"); } }
        [NotNull]
        public static string RES_TOK_2414 { get { return RC.GetStr("RES_TOK_2414"); } }
        [NotNull]
        public static string RES_TOK_2415 { get { return RC.GetStr("RES_TOK_2415"); } }
        [NotNull]
        public static string RES_TOK_2416 { get { return RC.GetStr("RES_TOK_2416"); } }
        [NotNull]
        public static string RES_TOK_2417 { get { return RC.GetStr("RES_TOK_2417"); } }
        [NotNull]
        public static string RES_TOK_2418 { get { return RC.GetStr("RES_TOK_2418"); } }
        [NotNull]
        public static string RES_TOK_2419 { get { return RC.GetStr("RES_TOK_2419"); } }
        [NotNull]
        public static string RES_TOK_242 { get { return RC.GetStr("RES_TOK_242"); } }
        [NotNull]
        public static string RES_TOK_2420 { get { return RC.GetStr("RES_TOK_2420"); } }
        [NotNull]
        public static string RES_TOK_2421 { get { return RC.GetStr("RES_TOK_2421"); } }
        [NotNull]
        public static string RES_TOK_2422 { get { return RC.GetStr("RES_TOK_2422"); } }
        [NotNull]
        public static string RES_TOK_2423 { get { return RC.GetStr("RES_TOK_2423"); } }
        [NotNull]
        public static string RES_TOK_2424 { get { return RC.GetStr("RES_TOK_2424"); } }
        [NotNull]
        public static string RES_TOK_2425 { get { return RC.GetStr("RES_TOK_2425"); } }
        [NotNull]
        public static string RES_TOK_2426 { get { return RC.GetStr("RES_TOK_2426"); } }
        [NotNull]
        public static string RES_TOK_2427 { get { return RC.GetStr("RES_TOK_2427"); } }
        [NotNull]
        public static string RES_TOK_2428 { get { return RC.GetStr("RES_TOK_2428"); } }
        [NotNull]
        public static string RES_TOK_2429 { get { return RC.GetStr("RES_TOK_2429"); } }
        [NotNull]
        public static string RES_TOK_243 { get { return RC.GetStr("RES_TOK_243"); } }
        [NotNull]
        public static string RES_TOK_2430 { get { return RC.GetStr("RES_TOK_2430"); } }
        [NotNull]
        public static string RES_TOK_2431 { get { return RC.GetStr("RES_TOK_2431"); } }
        [NotNull]
        public static string RES_TOK_2432 { get { return RC.GetStr("RES_TOK_2432"); } }
        [NotNull]
        public static string RES_TOK_2433 { get { return RC.GetStr("RES_TOK_2433"); } }
        [NotNull]
        public static string RES_TOK_2434 { get { return RC.GetStr("RES_TOK_2434"); } }
        [NotNull]
        public static string RES_TOK_2435 { get { return RC.GetStr("RES_TOK_2435"); } }
        [NotNull]
        public static string RES_TOK_2436 { get { return RC.GetStr("RES_TOK_2436"); } }
        [NotNull]
        public static string RES_TOK_2437 { get { return RC.GetStr("RES_TOK_2437"); } }
        [NotNull]
        public static string RES_TOK_2438 { get { return RC.GetStr("RES_TOK_2438"); } }
        [NotNull]
        public static string RES_TOK_2439 { get { return RC.GetStr("RES_TOK_2439"); } }
        [NotNull]
        public static string RES_TOK_244 { get { return RC.GetStr("RES_TOK_244"); } }
        [NotNull]
        public static string RES_TOK_2440 { get { return RC.GetStr("RES_TOK_2440"); } }
        [NotNull]
        public static string RES_TOK_2441 { get { return RC.GetStr("RES_TOK_2441"); } }
        [NotNull]
        public static string RES_TOK_2442 { get { return RC.GetStr("RES_TOK_2442"); } }
        [NotNull]
        public static string RES_TOK_2443 { get { return RC.GetStr("RES_TOK_2443"); } }
        [NotNull]
        public static string RES_TOK_2444 { get { return RC.GetStr("RES_TOK_2444"); } }
        [NotNull]
        public static string RES_TOK_2445 { get { return RC.GetStr("RES_TOK_2445"); } }
        [NotNull]
        public static string RES_TOK_2446 { get { return RC.GetStr("RES_TOK_2446"); } }
        [NotNull]
        public static string RES_TOK_2447 { get { return RC.GetStr("RES_TOK_2447"); } }
        [NotNull]
        public static string RES_TOK_2448 { get { return RC.GetStr("RES_TOK_2448"); } }
        [NotNull]
        public static string RES_TOK_2449 { get { return RC.GetStr("RES_TOK_2449"); } }
        [NotNull]
        public static string RES_TOK_245 { get { return RC.GetStr("RES_TOK_245"); } }
        [NotNull]
        public static string RES_TOK_2450 { get { return RC.GetStr("RES_TOK_2450"); } }
        [NotNull]
        public static string RES_TOK_2451 { get { return RC.GetStr("RES_TOK_2451"); } }
        [NotNull]
        public static string RES_TOK_2452 { get { return RC.GetStr("RES_TOK_2452"); } }
        [NotNull]
        public static string RES_TOK_2453 { get { return RC.GetStr("RES_TOK_2453"); } }
        [NotNull]
        public static string RES_TOK_2454 { get { return RC.GetStr("RES_TOK_2454"); } }
        [NotNull]
        public static string RES_TOK_2455 { get { return RC.GetStr("RES_TOK_2455"); } }
        [NotNull]
        public static string RES_TOK_2456 { get { return RC.GetStr("RES_TOK_2456"); } }
        [NotNull]
        public static string RES_TOK_2457 { get { return RC.GetStr("RES_TOK_2457"); } }
        [NotNull]
        public static string RES_TOK_2458 { get { return RC.GetStr("RES_TOK_2458"); } }
        [NotNull]
        public static string RES_TOK_2459 { get { return RC.GetStr("RES_TOK_2459"); } }
        [NotNull]
        public static string RES_TOK_246 { get { return RC.GetStr("RES_TOK_246"); } }
        [NotNull]
        public static string RES_TOK_2460 { get { return RC.GetStr("RES_TOK_2460"); } }
        [NotNull]
        public static string RES_TOK_2461 { get { return RC.GetStr("RES_TOK_2461"); } }
        [NotNull]
        public static string RES_TOK_2462 { get { return RC.GetStr("RES_TOK_2462"); } }
        [NotNull]
        public static string RES_TOK_2463 { get { return RC.GetStr("RES_TOK_2463"); } }
        [NotNull]
        public static string RES_TOK_2464 { get { return RC.GetStr("RES_TOK_2464"); } }
        [NotNull]
        public static string RES_TOK_2465 { get { return RC.GetStr("RES_TOK_2465"); } }
        [NotNull]
        public static string RES_TOK_2466 { get { return RC.GetStr("RES_TOK_2466"); } }
        [NotNull]
        public static string RES_TOK_2467 { get { return RC.GetStr("RES_TOK_2467"); } }
        [NotNull]
        public static string RES_TOK_2468 { get { return RC.GetStr("RES_TOK_2468"); } }
        [NotNull]
        public static string RES_TOK_2469 { get { return RC.GetStr("RES_TOK_2469"); } }
        [NotNull]
        public static string RES_TOK_247 { get { return RC.GetStr("RES_TOK_247"); } }
        [NotNull]
        public static string RES_TOK_2470 { get { return RC.GetStr("RES_TOK_2470"); } }
        [NotNull]
        public static string RES_TOK_2471 { get { return RC.GetStr("RES_TOK_2471"); } }
        [NotNull]
        public static string RES_TOK_2472 { get { return RC.GetStr("RES_TOK_2472"); } }
        [NotNull]
        public static string RES_TOK_2473 { get { return RC.GetStr("RES_TOK_2473"); } }
        [NotNull]
        public static string RES_TOK_2474 { get { return RC.GetStr("RES_TOK_2474"); } }
        [NotNull]
        public static string RES_TOK_2475 { get { return RC.GetStr("RES_TOK_2475"); } }
        [NotNull]
        public static string RES_TOK_2476 { get { return RC.GetStr("RES_TOK_2476"); } }
        [NotNull]
        public static string RES_TOK_2477 { get { return RC.GetStr("RES_TOK_2477"); } }
        [NotNull]
        public static string RES_TOK_2478 { get { return RC.GetStr("RES_TOK_2478"); } }
        [NotNull]
        public static string RES_TOK_2479 { get { return RC.GetStr("RES_TOK_2479"); } }
        /// <summary>
        /// RES_TOK_248 is the last three-digit entry here. It falls after RES_TOK_2479 and before
        /// RES_TOK_2480, the same way as the others in its series.
        /// </summary>
        [NotNull]
        public static string RES_TOK_248 { get { return RC.GetStr("RES_TOK_248"); } }
        [NotNull]
        public static string RES_TOK_2480 { get { return RC.GetStr("RES_TOK_2480"); } }
        [NotNull]
        public static string RES_TOK_2481 { get { return RC.GetStr("RES_TOK_2481"); } }
        [NotNull]
        public static string RES_TOK_2482 { get { return RC.GetStr("RES_TOK_2482"); } }
        /// <summary>
        /// RES_TOK_2483 is the last property in this list under the ordinal order. A name such as
        /// RES_TOK_2484 would sort directly after it, because the two differ only in the final
        /// digit.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2483 { get { return RC.GetStr("RES_TOK_2483"); } }
    }
}
