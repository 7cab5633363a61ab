using System.Resources;

namespace Jalterel.Core.ResourceStrings.Report {
	/// <summary>
	/// Report string resources
	/// </summary>
	public static partial class RS {
		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8273</c>.
		/// </summary>
		public static string RES_TOK_8273 { get { return RC.GetStr("RES_TOK_8273");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8274</c>.
		/// </summary>
		public static string RES_TOK_8274 { get { return RC.GetStr("RES_TOK_8274");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8275</c>.
		/// </summary>
		public static string RES_TOK_8275 { get { return RC.GetStr("RES_TOK_8275");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8276</c>.
		/// </summary>
		public static string RES_TOK_8276 { get { return RC.GetStr("RES_TOK_8276");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8277</c>.
		/// </summary>
		public static string RES_TOK_8277 { get { return RC.GetStr("RES_TOK_8277");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8278</c>.
		/// </summary>
		public static string RES_TOK_8278 { get { return RC.GetStr("RES_TOK_8278");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8279</c>.
		/// </summary>
		public static string RES_TOK_8279 { get { return RC.GetStr("RES_TOK_8279");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_828</c>.
		/// </summary>
		public static string RES_TOK_828 { get { return RC.GetStr("RES_TOK_828");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8280</c>.
		/// </summary>
		public static string RES_TOK_8280 { get { return RC.GetStr("RES_TOK_8280");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8281</c>.
		/// </summary>
		public static string RES_TOK_8281 { get { return RC.GetStr("RES_TOK_8281");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8282</c>.
		/// </summary>
		public static string RES_TOK_8282 { get { return RC.GetStr("RES_TOK_8282");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8283</c>.
		/// </summary>
		public static string RES_TOK_8283 { get { return RC.GetStr("RES_TOK_8283");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8284</c>.
		/// </summary>
		public static string RES_TOK_8284 { get { return RC.GetStr("RES_TOK_8284");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8285</c>.
		/// </summary>
		public static string RES_TOK_8285 { get { return RC.GetStr("RES_TOK_8285");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8286</c>.
		/// </summary>
		public static string RES_TOK_8286 { get { return RC.GetStr("RES_TOK_8286");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8287</c>.
		/// </summary>
		public static string RES_TOK_8287 { get { return RC.GetStr("RES_TOK_8287");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8288</c>.
		/// </summary>
		public static string RES_TOK_8288 { get { return RC.GetStr("RES_TOK_8288");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8289</c>.
		/// </summary>
		public static string RES_TOK_8289 { get { return RC.GetStr("RES_TOK_8289");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_829</c>.
		/// </summary>
		public static string RES_TOK_829 { get { return RC.GetStr("RES_TOK_829");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8290</c>.
		/// </summary>
		public static string RES_TOK_8290 { get { return RC.GetStr("RES_TOK_8290");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8291</c>.
		/// </summary>
		public static string RES_TOK_8291 { get { return RC.GetStr("RES_TOK_8291");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8292</c>.
		/// </summary>
		public static string RES_TOK_8292 { get { return RC.GetStr("RES_TOK_8292");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8293</c>.
		/// </summary>
		public static string RES_TOK_8293 { get { return RC.GetStr("RES_TOK_8293");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8294</c>.
		/// </summary>
		public static string RES_TOK_8294 { get { return RC.GetStr("RES_TOK_8294");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8295</c>.
		/// </summary>
		public static string RES_TOK_8295 { get { return RC.GetStr("RES_TOK_8295");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8296</c>.
		/// </summary>
		public static string RES_TOK_8296 { get { return RC.GetStr("RES_TOK_8296");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8297</c>.
		/// </summary>
		public static string RES_TOK_8297 { get { return RC.GetStr("RES_TOK_8297");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8298</c>.
		/// </summary>
		public static string RES_TOK_8298 { get { return RC.GetStr("RES_TOK_8298");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8299</c>.
		/// </summary>
		public static string RES_TOK_8299 { get { return RC.GetStr("RES_TOK_8299");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_83</c>.
		/// </summary>
		public static string RES_TOK_83 { get { return RC.GetStr("RES_TOK_83");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_830</c>.
		/// </summary>
		public static string RES_TOK_830 { get { return RC.GetStr("RES_TOK_830");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8300</c>.
		/// </summary>
		public static string RES_TOK_8300 { get { return RC.GetStr("RES_TOK_8300");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8301</c>.
		/// </summary>
		public static string RES_TOK_8301 { get { return RC.GetStr("RES_TOK_8301");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8302</c>.
		/// </summary>
		public static string RES_TOK_8302 { get { return RC.GetStr("RES_TOK_8302");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8303</c>.
		/// </summary>
		public static string RES_TOK_8303 { get { return RC.GetStr("RES_TOK_8303");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8304</c>.
		/// </summary>
		public static string RES_TOK_8304 { get { return RC.GetStr("RES_TOK_8304");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8305</c>.
		/// </summary>
		public static string RES_TOK_8305 { get { return RC.GetStr("RES_TOK_8305");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8306</c>.
		/// </summary>
		public static string RES_TOK_8306 { get { return RC.GetStr("RES_TOK_8306");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8307</c>.
		/// </summary>
		public static string RES_TOK_8307 { get { return RC.GetStr("RES_TOK_8307");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8308</c>.
		/// </summary>
		public static string RES_TOK_8308 { get { return RC.GetStr("RES_TOK_8308");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8309</c>.
		/// </summary>
		public static string RES_TOK_8309 { get { return RC.GetStr("RES_TOK_8309");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_831</c>.
		/// </summary>
		public static string RES_TOK_831 { get { return RC.GetStr("RES_TOK_831");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8310</c>.
		/// </summary>
		public static string RES_TOK_8310 { get { return RC.GetStr("RES_TOK_8310");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8311</c>.
		/// </summary>
		public static string RES_TOK_8311 { get { return RC.GetStr("RES_TOK_8311");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8312</c>.
		/// </summary>
		public static string RES_TOK_8312 { get { return RC.GetStr("RES_TOK_8312");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8313</c>.
		/// </summary>
		public static string RES_TOK_8313 { get { return RC.GetStr("RES_TOK_8313");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8314</c>.
		/// </summary>
		public static string RES_TOK_8314 { get { return RC.GetStr("RES_TOK_8314");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8315</c>.
		/// </summary>
		public static string RES_TOK_8315 { get { return RC.GetStr("RES_TOK_8315");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8316</c>.
		/// </summary>
		public static string RES_TOK_8316 { get { return RC.GetStr("RES_TOK_8316");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8317</c>.
		/// </summary>
		public static string RES_TOK_8317 { get { return RC.GetStr("RES_TOK_8317");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8318</c>.
		/// </summary>
		public static string RES_TOK_8318 { get { return RC.GetStr("RES_TOK_8318");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8319</c>.
		/// </summary>
		public static string RES_TOK_8319 { get { return RC.GetStr("RES_TOK_8319");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_832</c>.
		/// </summary>
		public static string RES_TOK_832 { get { return RC.GetStr("RES_TOK_832");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8320</c>.
		/// </summary>
		public static string RES_TOK_8320 { get { return RC.GetStr("RES_TOK_8320");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8321</c>.
		/// </summary>
		public static string RES_TOK_8321 { get { return RC.GetStr("RES_TOK_8321");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8322</c>.
		/// </summary>
		public static string RES_TOK_8322 { get { return RC.GetStr("RES_TOK_8322");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8323</c>.
		/// </summary>
		public static string RES_TOK_8323 { get { return RC.GetStr("RES_TOK_8323");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8324</c>.
		/// </summary>
		public static string RES_TOK_8324 { get { return RC.GetStr("RES_TOK_8324");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8325</c>.
		/// </summary>
		public static string RES_TOK_8325 { get { return RC.GetStr("RES_TOK_8325");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8326</c>.
		/// </summary>
		public static string RES_TOK_8326 { get { return RC.GetStr("RES_TOK_8326");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8327</c>.
		/// </summary>
		public static string RES_TOK_8327 { get { return RC.GetStr("RES_TOK_8327");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8328</c>.
		/// </summary>
		public static string RES_TOK_8328 { get { return RC.GetStr("RES_TOK_8328");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8329</c>.
		/// </summary>
		public static string RES_TOK_8329 { get { return RC.GetStr("RES_TOK_8329");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_833</c>.
		/// </summary>
		public static string RES_TOK_833 { get { return RC.GetStr("RES_TOK_833");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8330</c>.
		/// </summary>
		public static string RES_TOK_8330 { get { return RC.GetStr("RES_TOK_8330");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8331</c>.
		/// </summary>
		public static string RES_TOK_8331 { get { return RC.GetStr("RES_TOK_8331");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8332</c>.
		/// </summary>
		public static string RES_TOK_8332 { get { return RC.GetStr("RES_TOK_8332");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8333</c>.
		/// </summary>
		public static string RES_TOK_8333 { get { return RC.GetStr("RES_TOK_8333");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8334</c>.
		/// </summary>
		public static string RES_TOK_8334 { get { return RC.GetStr("RES_TOK_8334");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8335</c>.
		/// </summary>
		public static string RES_TOK_8335 { get { return RC.GetStr("RES_TOK_8335");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8336</c>.
		/// </summary>
		public static string RES_TOK_8336 { get { return RC.GetStr("RES_TOK_8336");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8337</c>.
		/// </summary>
		public static string RES_TOK_8337 { get { return RC.GetStr("RES_TOK_8337");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8338</c>.
		/// </summary>
		public static string RES_TOK_8338 { get { return RC.GetStr("RES_TOK_8338");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8339</c>.
		/// </summary>
		public static string RES_TOK_8339 { get { return RC.GetStr("RES_TOK_8339");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_834</c>.
		/// </summary>
		public static string RES_TOK_834 { get { return RC.GetStr("RES_TOK_834");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8340</c>.
		/// </summary>
		public static string RES_TOK_8340 { get { return RC.GetStr("RES_TOK_8340");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8341</c>.
		/// </summary>
		public static string RES_TOK_8341 { get { return RC.GetStr("RES_TOK_8341");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8342</c>.
		/// </summary>
		public static string RES_TOK_8342 { get { return RC.GetStr("RES_TOK_8342");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8343</c>.
		/// </summary>
		public static string RES_TOK_8343 { get { return RC.GetStr("RES_TOK_8343");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8344</c>.
		/// </summary>
		public static string RES_TOK_8344 { get { return RC.GetStr("RES_TOK_8344");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8345</c>.
		/// </summary>
		public static string RES_TOK_8345 { get { return RC.GetStr("RES_TOK_8345");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8346</c>.
		/// </summary>
		public static string RES_TOK_8346 { get { return RC.GetStr("RES_TOK_8346");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8347</c>.
		/// </summary>
		public static string RES_TOK_8347 { get { return RC.GetStr("RES_TOK_8347");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8348</c>.
		/// </summary>
		public static string RES_TOK_8348 { get { return RC.GetStr("RES_TOK_8348");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8349</c>.
		/// </summary>
		public static string RES_TOK_8349 { get { return RC.GetStr("RES_TOK_8349");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_835</c>.
		/// </summary>
		public static string RES_TOK_835 { get { return RC.GetStr("RES_TOK_835");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8350</c>.
		/// </summary>
		public static string RES_TOK_8350 { get { return RC.GetStr("RES_TOK_8350");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8351</c>.
		/// </summary>
		public static string RES_TOK_8351 { get { return RC.GetStr("RES_TOK_8351");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8352</c>.
		/// </summary>
		public static string RES_TOK_8352 { get { return RC.GetStr("RES_TOK_8352");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8353</c>.
		/// </summary>
		public static string RES_TOK_8353 { get { return RC.GetStr("RES_TOK_8353");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8354</c>.
		/// </summary>
		public static string RES_TOK_8354 { get { return RC.GetStr("RES_TOK_8354");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8355</c>.
		/// </summary>
		public static string RES_TOK_8355 { get { return RC.GetStr("RES_TOK_8355");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8356</c>.
		/// </summary>
		public static string RES_TOK_8356 { get { return RC.GetStr("RES_TOK_8356");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8357</c>.
		/// </summary>
		public static string RES_TOK_8357 { get { return RC.GetStr("RES_TOK_8357");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8358</c>.
		/// </summary>
		public static string RES_TOK_8358 { get { return RC.GetStr("RES_TOK_8358");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8359</c>.
		/// </summary>
		public static string RES_TOK_8359 { get { return RC.GetStr("RES_TOK_8359");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_836</c>.
		/// </summary>
		public static string RES_TOK_836 { get { return RC.GetStr("RES_TOK_836");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8360</c>.
		/// </summary>
		public static string RES_TOK_8360 { get { return RC.GetStr("RES_TOK_8360");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8361</c>.
		/// </summary>
		public static string RES_TOK_8361 { get { return RC.GetStr("RES_TOK_8361");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8362</c>.
		/// </summary>
		public static string RES_TOK_8362 { get { return RC.GetStr("RES_TOK_8362");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8363</c>.
		/// </summary>
		public static string RES_TOK_8363 { get { return RC.GetStr("RES_TOK_8363");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8364</c>.
		/// </summary>
		public static string RES_TOK_8364 { get { return RC.GetStr("RES_TOK_8364");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8365</c>.
		/// </summary>
		public static string RES_TOK_8365 { get { return RC.GetStr("RES_TOK_8365");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8366</c>.
		/// </summary>
		public static string RES_TOK_8366 { get { return RC.GetStr("RES_TOK_8366");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8367</c>.
		/// </summary>
		public static string RES_TOK_8367 { get { return RC.GetStr("RES_TOK_8367");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8368</c>.
		/// </summary>
		public static string RES_TOK_8368 { get { return RC.GetStr("RES_TOK_8368");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8369</c>.
		/// </summary>
		public static string RES_TOK_8369 { get { return RC.GetStr("RES_TOK_8369");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_837</c>.
		/// </summary>
		public static string RES_TOK_837 { get { return RC.GetStr("RES_TOK_837");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8370</c>.
		/// </summary>
		public static string RES_TOK_8370 { get { return RC.GetStr("RES_TOK_8370");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8371</c>.
		/// </summary>
		public static string RES_TOK_8371 { get { return RC.GetStr("RES_TOK_8371");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8372</c>.
		/// </summary>
		public static string RES_TOK_8372 { get { return RC.GetStr("RES_TOK_8372");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8373</c>.
		/// </summary>
		public static string RES_TOK_8373 { get { return RC.GetStr("RES_TOK_8373");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8374</c>.
		/// </summary>
		public static string RES_TOK_8374 { get { return RC.GetStr("RES_TOK_8374");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8375</c>.
		/// </summary>
		public static string RES_TOK_8375 { get { return RC.GetStr("RES_TOK_8375");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8376</c>.
		/// </summary>
		public static string RES_TOK_8376 { get { return RC.GetStr("RES_TOK_8376");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8377</c>.
		/// </summary>
		public static string RES_TOK_8377 { get { return RC.GetStr("RES_TOK_8377");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8378</c>.
		/// </summary>
		public static string RES_TOK_8378 { get { return RC.GetStr("RES_TOK_8378");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8379</c>.
		/// </summary>
		public static string RES_TOK_8379 { get { return RC.GetStr("RES_TOK_8379");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_838</c>.
		/// </summary>
		public static string RES_TOK_838 { get { return RC.GetStr("RES_TOK_838");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8380</c>.
		/// </summary>
		public static string RES_TOK_8380 { get { return RC.GetStr("RES_TOK_8380");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8381</c>.
		/// </summary>
		public static string RES_TOK_8381 { get { return RC.GetStr("RES_TOK_8381");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8382</c>.
		/// </summary>
		public static string RES_TOK_8382 { get { return RC.GetStr("RES_TOK_8382");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8383</c>.
		/// </summary>
		public static string RES_TOK_8383 { get { return RC.GetStr("RES_TOK_8383");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8384</c>.
		/// </summary>
		public static string RES_TOK_8384 { get { return RC.GetStr("RES_TOK_8384");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8385</c>.
		/// </summary>
		public static string RES_TOK_8385 { get { return RC.GetStr("RES_TOK_8385");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8386</c>.
		/// </summary>
		public static string RES_TOK_8386 { get { return RC.GetStr("RES_TOK_8386");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8387</c>.
		/// </summary>
		public static string RES_TOK_8387 { get { return RC.GetStr("RES_TOK_8387");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8388</c>.
		/// </summary>
		public static string RES_TOK_8388 { get { return RC.GetStr("RES_TOK_8388");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8389</c>.
		/// </summary>
		public static string RES_TOK_8389 { get { return RC.GetStr("RES_TOK_8389");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_839</c>.
		/// </summary>
		public static string RES_TOK_839 { get { return RC.GetStr("RES_TOK_839");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8390</c>.
		/// </summary>
		public static string RES_TOK_8390 { get { return RC.GetStr("RES_TOK_8390");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8391</c>.
		/// </summary>
		public static string RES_TOK_8391 { get { return RC.GetStr("RES_TOK_8391");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8392</c>.
		/// </summary>
		public static string RES_TOK_8392 { get { return RC.GetStr("RES_TOK_8392");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8393</c>.
		/// </summary>
		public static string RES_TOK_8393 { get { return RC.GetStr("RES_TOK_8393");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8394</c>.
		/// </summary>
		public static string RES_TOK_8394 { get { return RC.GetStr("RES_TOK_8394");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8395</c>.
		/// </summary>
		public static string RES_TOK_8395 { get { return RC.GetStr("RES_TOK_8395");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8396</c>.
		/// </summary>
		public static string RES_TOK_8396 { get { return RC.GetStr("RES_TOK_8396");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8397</c>.
		/// </summary>
		public static string RES_TOK_8397 { get { return RC.GetStr("RES_TOK_8397");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8398</c>.
		/// </summary>
		public static string RES_TOK_8398 { get { return RC.GetStr("RES_TOK_8398");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8399</c>.
		/// </summary>
		public static string RES_TOK_8399 { get { return RC.GetStr("RES_TOK_8399");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_84</c>.
		/// </summary>
		public static string RES_TOK_84 { get { return RC.GetStr("RES_TOK_84");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_840</c>.
		/// </summary>
		public static string RES_TOK_840 { get { return RC.GetStr("RES_TOK_840");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8400</c>.
		/// </summary>
		public static string RES_TOK_8400 { get { return RC.GetStr("RES_TOK_8400");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8401</c>.
		/// </summary>
		public static string RES_TOK_8401 { get { return RC.GetStr("RES_TOK_8401");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8402</c>.
		/// </summary>
		public static string RES_TOK_8402 { get { return RC.GetStr("RES_TOK_8402");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8403</c>.
		/// </summary>
		public static string RES_TOK_8403 { get { return RC.GetStr("RES_TOK_8403");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8404</c>.
		/// </summary>
		public static string RES_TOK_8404 { get { return RC.GetStr("RES_TOK_8404");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8405</c>.
		/// </summary>
		public static string RES_TOK_8405 { get { return RC.GetStr("RES_TOK_8405");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8406</c>.
		/// </summary>
		public static string RES_TOK_8406 { get { return RC.GetStr("RES_TOK_8406");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8407</c>.
		/// </summary>
		public static string RES_TOK_8407 { get { return RC.GetStr("RES_TOK_8407");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8408</c>.
		/// </summary>
		public static string RES_TOK_8408 { get { return RC.GetStr("RES_TOK_8408");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8409</c>.
		/// </summary>
		public static string RES_TOK_8409 { get { return RC.GetStr("RES_TOK_8409");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_841</c>.
		/// </summary>
		public static string RES_TOK_841 { get { return RC.GetStr("RES_TOK_841");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8410</c>.
		/// </summary>
		public static string RES_TOK_8410 { get { return RC.GetStr("RES_TOK_8410");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8411</c>.
		/// </summary>
		public static string RES_TOK_8411 { get { return RC.GetStr("RES_TOK_8411");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8412</c>.
		/// </summary>
		public static string RES_TOK_8412 { get { return RC.GetStr("RES_TOK_8412");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8413</c>.
		/// </summary>
		public static string RES_TOK_8413 { get { return RC.GetStr("RES_TOK_8413");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8414</c>.
		/// </summary>
		public static string RES_TOK_8414 { get { return RC.GetStr("RES_TOK_8414");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8415</c>.
		/// </summary>
		public static string RES_TOK_8415 { get { return RC.GetStr("RES_TOK_8415");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8416</c>.
		/// </summary>
		public static string RES_TOK_8416 { get { return RC.GetStr("RES_TOK_8416");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8417</c>.
		/// </summary>
		public static string RES_TOK_8417 { get { return RC.GetStr("RES_TOK_8417");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8418</c>.
		/// </summary>
		public static string RES_TOK_8418 { get { return RC.GetStr("RES_TOK_8418");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8419</c>.
		/// </summary>
		public static string RES_TOK_8419 { get { return RC.GetStr("RES_TOK_8419");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_842</c>.
		/// </summary>
		public static string RES_TOK_842 { get { return RC.GetStr("RES_TOK_842");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8420</c>.
		/// </summary>
		public static string RES_TOK_8420 { get { return RC.GetStr("RES_TOK_8420");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8421</c>.
		/// </summary>
		public static string RES_TOK_8421 { get { return RC.GetStr("RES_TOK_8421");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8422</c>.
		/// </summary>
		public static string RES_TOK_8422 { get { return RC.GetStr("RES_TOK_8422");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8423</c>.
		/// </summary>
		public static string RES_TOK_8423 { get { return RC.GetStr("RES_TOK_8423");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8424</c>.
		/// </summary>
		public static string RES_TOK_8424 { get { return RC.GetStr("RES_TOK_8424");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8425</c>.
		/// </summary>
		public static string RES_TOK_8425 { get { return RC.GetStr("RES_TOK_8425");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8426</c>.
		/// </summary>
		public static string RES_TOK_8426 { get { return RC.GetStr("RES_TOK_8426");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8427</c>.
		/// </summary>
		public static string RES_TOK_8427 { get { return RC.GetStr("RES_TOK_8427");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8428</c>.
		/// </summary>
		public static string RES_TOK_8428 { get { return RC.GetStr("RES_TOK_8428");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8429</c>.
		/// </summary>
		public static string RES_TOK_8429 { get { return RC.GetStr("RES_TOK_8429");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_843</c>.
		/// </summary>
		public static string RES_TOK_843 { get { return RC.GetStr("RES_TOK_843");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8430</c>.
		/// </summary>
		public static string RES_TOK_8430 { get { return RC.GetStr("RES_TOK_8430");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8431</c>.
		/// </summary>
		public static string RES_TOK_8431 { get { return RC.GetStr("RES_TOK_8431");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8432</c>.
		/// </summary>
		public static string RES_TOK_8432 { get { return RC.GetStr("RES_TOK_8432");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8433</c>.
		/// </summary>
		public static string RES_TOK_8433 { get { return RC.GetStr("RES_TOK_8433");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8434</c>.
		/// </summary>
		public static string RES_TOK_8434 { get { return RC.GetStr("RES_TOK_8434");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8435</c>.
		/// </summary>
		public static string RES_TOK_8435 { get { return RC.GetStr("RES_TOK_8435");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8436</c>.
		/// </summary>
		public static string RES_TOK_8436 { get { return RC.GetStr("RES_TOK_8436");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8437</c>.
		/// </summary>
		public static string RES_TOK_8437 { get { return RC.GetStr("RES_TOK_8437");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8438</c>.
		/// </summary>
		public static string RES_TOK_8438 { get { return RC.GetStr("RES_TOK_8438");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8439</c>.
		/// </summary>
		public static string RES_TOK_8439 { get { return RC.GetStr("RES_TOK_8439");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_844</c>.
		/// </summary>
		public static string RES_TOK_844 { get { return RC.GetStr("RES_TOK_844");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8440</c>.
		/// </summary>
		public static string RES_TOK_8440 { get { return RC.GetStr("RES_TOK_8440");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8441</c>.
		/// </summary>
		public static string RES_TOK_8441 { get { return RC.GetStr("RES_TOK_8441");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8442</c>.
		/// </summary>
		public static string RES_TOK_8442 { get { return RC.GetStr("RES_TOK_8442");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8443</c>.
		/// </summary>
		public static string RES_TOK_8443 { get { return RC.GetStr("RES_TOK_8443");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8444</c>.
		/// </summary>
		public static string RES_TOK_8444 { get { return RC.GetStr("RES_TOK_8444");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8445</c>.
		/// </summary>
		public static string RES_TOK_8445 { get { return RC.GetStr("RES_TOK_8445");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8446</c>.
		/// </summary>
		public static string RES_TOK_8446 { get { return RC.GetStr("RES_TOK_8446");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8447</c>.
		/// </summary>
		public static string RES_TOK_8447 { get { return RC.GetStr("RES_TOK_8447");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8448</c>.
		/// </summary>
		public static string RES_TOK_8448 { get { return RC.GetStr("RES_TOK_8448");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8449</c>.
		/// </summary>
		public static string RES_TOK_8449 { get { return RC.GetStr("RES_TOK_8449");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_845</c>.
		/// </summary>
		public static string RES_TOK_845 { get { return RC.GetStr("RES_TOK_845");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8450</c>.
		/// </summary>
		public static string RES_TOK_8450 { get { return RC.GetStr("RES_TOK_8450");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8451</c>.
		/// </summary>
		public static string RES_TOK_8451 { get { return RC.GetStr("RES_TOK_8451");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8452</c>.
		/// </summary>
		public static string RES_TOK_8452 { get { return RC.GetStr("RES_TOK_8452");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8453</c>.
		/// </summary>
		public static string RES_TOK_8453 { get { return RC.GetStr("RES_TOK_8453");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8454</c>.
		/// </summary>
		public static string RES_TOK_8454 { get { return RC.GetStr("RES_TOK_8454");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8455</c>.
		/// </summary>
		public static string RES_TOK_8455 { get { return RC.GetStr("RES_TOK_8455");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8456</c>.
		/// </summary>
		public static string RES_TOK_8456 { get { return RC.GetStr("RES_TOK_8456");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8457</c>.
		/// </summary>
		public static string RES_TOK_8457 { get { return RC.GetStr("RES_TOK_8457");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8458</c>.
		/// </summary>
		public static string RES_TOK_8458 { get { return RC.GetStr("RES_TOK_8458");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8459</c>.
		/// </summary>
		public static string RES_TOK_8459 { get { return RC.GetStr("RES_TOK_8459");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_846</c>.
		/// </summary>
		public static string RES_TOK_846 { get { return RC.GetStr("RES_TOK_846");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8460</c>.
		/// </summary>
		public static string RES_TOK_8460 { get { return RC.GetStr("RES_TOK_8460");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8461</c>.
		/// </summary>
		public static string RES_TOK_8461 { get { return RC.GetStr("RES_TOK_8461");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8462</c>.
		/// </summary>
		public static string RES_TOK_8462 { get { return RC.GetStr("RES_TOK_8462");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8463</c>.
		/// </summary>
		public static string RES_TOK_8463 { get { return RC.GetStr("RES_TOK_8463");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8464</c>.
		/// </summary>
		public static string RES_TOK_8464 { get { return RC.GetStr("RES_TOK_8464");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8465</c>.
		/// </summary>
		public static string RES_TOK_8465 { get { return RC.GetStr("RES_TOK_8465");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8466</c>.
		/// </summary>
		public static string RES_TOK_8466 { get { return RC.GetStr("RES_TOK_8466");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8467</c>.
		/// </summary>
		public static string RES_TOK_8467 { get { return RC.GetStr("RES_TOK_8467");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8468</c>.
		/// </summary>
		public static string RES_TOK_8468 { get { return RC.GetStr("RES_TOK_8468");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8469</c>.
		/// </summary>
		public static string RES_TOK_8469 { get { return RC.GetStr("RES_TOK_8469");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_847</c>.
		/// </summary>
		public static string RES_TOK_847 { get { return RC.GetStr("RES_TOK_847");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8470</c>.
		/// </summary>
		public static string RES_TOK_8470 { get { return RC.GetStr("RES_TOK_8470");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8471</c>.
		/// </summary>
		public static string RES_TOK_8471 { get { return RC.GetStr("RES_TOK_8471");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8472</c>.
		/// </summary>
		public static string RES_TOK_8472 { get { return RC.GetStr("RES_TOK_8472");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8473</c>.
		/// </summary>
		public static string RES_TOK_8473 { get { return RC.GetStr("RES_TOK_8473");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8474</c>.
		/// </summary>
		public static string RES_TOK_8474 { get { return RC.GetStr("RES_TOK_8474");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8475</c>.
		/// </summary>
		public static string RES_TOK_8475 { get { return RC.GetStr("RES_TOK_8475");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8476</c>.
		/// </summary>
		public static string RES_TOK_8476 { get { return RC.GetStr("RES_TOK_8476");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8477</c>.
		/// </summary>
		public static string RES_TOK_8477 { get { return RC.GetStr("RES_TOK_8477");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8478</c>.
		/// </summary>
		public static string RES_TOK_8478 { get { return RC.GetStr("RES_TOK_8478");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8479</c>.
		/// </summary>
		public static string RES_TOK_8479 { get { return RC.GetStr("RES_TOK_8479");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_848</c>.
		/// </summary>
		public static string RES_TOK_848 { get { return RC.GetStr("RES_TOK_848");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8480</c>.
		/// </summary>
		public static string RES_TOK_8480 { get { return RC.GetStr("RES_TOK_8480");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8481</c>.
		/// </summary>
		public static string RES_TOK_8481 { get { return RC.GetStr("RES_TOK_8481");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8482</c>.
		/// </summary>
		public static string RES_TOK_8482 { get { return RC.GetStr("RES_TOK_8482");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8483</c>.
		/// </summary>
		public static string RES_TOK_8483 { get { return RC.GetStr("RES_TOK_8483");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8484</c>.
		/// </summary>
		public static string RES_TOK_8484 { get { return RC.GetStr("RES_TOK_8484");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8485</c>.
		/// </summary>
		public static string RES_TOK_8485 { get { return RC.GetStr("RES_TOK_8485");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8486</c>.
		/// </summary>
		public static string RES_TOK_8486 { get { return RC.GetStr("RES_TOK_8486");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8487</c>.
		/// </summary>
		public static string RES_TOK_8487 { get { return RC.GetStr("RES_TOK_8487");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8488</c>.
		/// </summary>
		public static string RES_TOK_8488 { get { return RC.GetStr("RES_TOK_8488");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8489</c>.
		/// </summary>
		public static string RES_TOK_8489 { get { return RC.GetStr("RES_TOK_8489");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_849</c>.
		/// </summary>
		public static string RES_TOK_849 { get { return RC.GetStr("RES_TOK_849");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8490</c>.
		/// </summary>
		public static string RES_TOK_8490 { get { return RC.GetStr("RES_TOK_8490");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8491</c>.
		/// </summary>
		public static string RES_TOK_8491 { get { return RC.GetStr("RES_TOK_8491");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8492</c>.
		/// </summary>
		public static string RES_TOK_8492 { get { return RC.GetStr("RES_TOK_8492");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8493</c>.
		/// </summary>
		public static string RES_TOK_8493 { get { return RC.GetStr("RES_TOK_8493");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8494</c>.
		/// </summary>
		public static string RES_TOK_8494 { get { return RC.GetStr("RES_TOK_8494");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8495</c>.
		/// </summary>
		public static string RES_TOK_8495 { get { return RC.GetStr("RES_TOK_8495");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8496</c>.
		/// </summary>
		public static string RES_TOK_8496 { get { return RC.GetStr("RES_TOK_8496");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8497</c>.
		/// </summary>
		public static string RES_TOK_8497 { get { return RC.GetStr("RES_TOK_8497");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8498</c>.
		/// </summary>
		public static string RES_TOK_8498 { get { return RC.GetStr("RES_TOK_8498");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8499</c>.
		/// </summary>
		public static string RES_TOK_8499 { get { return RC.GetStr("RES_TOK_8499");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_85</c>.
		/// </summary>
		public static string RES_TOK_85 { get { return RC.GetStr("RES_TOK_85");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_850</c>.
		/// </summary>
		public static string RES_TOK_850 { get { return RC.GetStr("RES_TOK_850");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8500</c>.
		/// </summary>
		public static string RES_TOK_8500 { get { return RC.GetStr("RES_TOK_8500");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8501</c>.
		/// </summary>
		public static string RES_TOK_8501 { get { return RC.GetStr("RES_TOK_8501");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8502</c>.
		/// </summary>
		public static string RES_TOK_8502 { get { return RC.GetStr("RES_TOK_8502");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8503</c>.
		/// </summary>
		public static string RES_TOK_8503 { get { return RC.GetStr("RES_TOK_8503");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8504</c>.
		/// </summary>
		public static string RES_TOK_8504 { get { return RC.GetStr("RES_TOK_8504");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8505</c>.
		/// </summary>
		public static string RES_TOK_8505 { get { return RC.GetStr("RES_TOK_8505");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8506</c>.
		/// </summary>
		public static string RES_TOK_8506 { get { return RC.GetStr("RES_TOK_8506");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8507</c>.
		/// </summary>
		public static string RES_TOK_8507 { get { return RC.GetStr("RES_TOK_8507");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8508</c>.
		/// </summary>
		public static string RES_TOK_8508 { get { return RC.GetStr("RES_TOK_8508");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8509</c>.
		/// </summary>
		public static string RES_TOK_8509 { get { return RC.GetStr("RES_TOK_8509");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_851</c>.
		/// </summary>
		public static string RES_TOK_851 { get { return RC.GetStr("RES_TOK_851");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8510</c>.
		/// </summary>
		public static string RES_TOK_8510 { get { return RC.GetStr("RES_TOK_8510");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8511</c>.
		/// </summary>
		public static string RES_TOK_8511 { get { return RC.GetStr("RES_TOK_8511");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8512</c>.
		/// </summary>
		public static string RES_TOK_8512 { get { return RC.GetStr("RES_TOK_8512");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8513</c>.
		/// </summary>
		public static string RES_TOK_8513 { get { return RC.GetStr("RES_TOK_8513");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8514</c>.
		/// </summary>
		public static string RES_TOK_8514 { get { return RC.GetStr("RES_TOK_8514");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8515</c>.
		/// </summary>
		public static string RES_TOK_8515 { get { return RC.GetStr("RES_TOK_8515");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8516</c>.
		/// </summary>
		public static string RES_TOK_8516 { get { return RC.GetStr("RES_TOK_8516");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8517</c>.
		/// </summary>
		public static string RES_TOK_8517 { get { return RC.GetStr("RES_TOK_8517");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8518</c>.
		/// </summary>
		public static string RES_TOK_8518 { get { return RC.GetStr("RES_TOK_8518");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8519</c>.
		/// </summary>
		public static string RES_TOK_8519 { get { return RC.GetStr("RES_TOK_8519");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_852</c>.
		/// </summary>
		public static string RES_TOK_852 { get { return RC.GetStr("RES_TOK_852");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8520</c>.
		/// </summary>
		public static string RES_TOK_8520 { get { return RC.GetStr("RES_TOK_8520");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8521</c>.
		/// </summary>
		public static string RES_TOK_8521 { get { return RC.GetStr("RES_TOK_8521");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8522</c>.
		/// </summary>
		public static string RES_TOK_8522 { get { return RC.GetStr("RES_TOK_8522");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8523</c>.
		/// </summary>
		public static string RES_TOK_8523 { get { return RC.GetStr("RES_TOK_8523");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8524</c>.
		/// </summary>
		public static string RES_TOK_8524 { get { return RC.GetStr("RES_TOK_8524");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8525</c>.
		/// </summary>
		public static string RES_TOK_8525 { get { return RC.GetStr("RES_TOK_8525");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8526</c>.
		/// </summary>
		public static string RES_TOK_8526 { get { return RC.GetStr("RES_TOK_8526");}}

		/// <summary>
		/// Gets a localized string resource associated with the identification token <c>RES_TOK_8527</c>.
		/// </summary>
		public static string RES_TOK_8527 { get { return RC.GetStr("RES_TOK_8527");}}

	}
}
