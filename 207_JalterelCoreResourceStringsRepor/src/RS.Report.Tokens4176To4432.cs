/*
 * Exposes a run of report resource strings as read-only static properties on RS, each of which
 * forwards one fixed key to RC.GetStr and returns that call's result. Nothing is stored here and
 * no call order is required, because every read of a property makes a fresh RC.GetStr call with
 * its key. The key literal in each getter is spelled exactly like its property name, and that is
 * how a caller's symbolic name maps onto a lookup key.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// Properties are laid out in ordinal string order of their names, not numeric order, so a
		/// short key such as RES_TOK_418 sits between RES_TOK_4179 and RES_TOK_4180. A new entry
		/// placed by the same character-by-character comparison keeps the sequence consistent.
		/// </summary>
		public static string RES_TOK_4176
		{
			// With only a getter, the property cannot be assigned by callers, so the text for this
			// key can only come through RC.GetStr.
			get
			{
				// The literal is the lookup key. Renaming the property alone leaves the lookup
				// unchanged. Editing the literal changes which entry is read, even though callers
				// still use the same name. The result is returned without any check, so a null or
				// empty value from RC.GetStr reaches the caller as is.
				return RC.GetStr("RES_TOK_4176");
			}
		}
		public static string RES_TOK_4177
		{
			get
			{
				return RC.GetStr("RES_TOK_4177");
			}
		}
		public static string RES_TOK_4178
		{
			get
			{
				return RC.GetStr("RES_TOK_4178");
			}
		}
		public static string RES_TOK_4179
		{
			get
			{
				return RC.GetStr("RES_TOK_4179");
			}
		}
		/// <summary>
		/// RES_TOK_418 lands here under character comparison. Against '4179', the third character
		/// '8' is greater than '7', so it comes after. As a prefix of '4180', it comes before,
		/// because a string that another begins with sorts first.
		/// </summary>
		public static string RES_TOK_418
		{
			get
			{
				return RC.GetStr("RES_TOK_418");
			}
		}
		public static string RES_TOK_4180
		{
			get
			{
				return RC.GetStr("RES_TOK_4180");
			}
		}
		public static string RES_TOK_4181
		{
			get
			{
				return RC.GetStr("RES_TOK_4181");
			}
		}
		public static string RES_TOK_4182
		{
			get
			{
				return RC.GetStr("RES_TOK_4182");
			}
		}
		public static string RES_TOK_4183
		{
			get
			{
				return RC.GetStr("RES_TOK_4183");
			}
		}
		public static string RES_TOK_4184
		{
			get
			{
				return RC.GetStr("RES_TOK_4184");
			}
		}
		public static string RES_TOK_4185
		{
			get
			{
				return RC.GetStr("RES_TOK_4185");
			}
		}
		public static string RES_TOK_4186
		{
			get
			{
				return RC.GetStr("RES_TOK_4186");
			}
		}
		public static string RES_TOK_4187
		{
			get
			{
				return RC.GetStr("RES_TOK_4187");
			}
		}
		public static string RES_TOK_4188
		{
			get
			{
				return RC.GetStr("RES_TOK_4188");
			}
		}
		public static string RES_TOK_4189
		{
			get
			{
				return RC.GetStr("RES_TOK_4189");
			}
		}
		public static string RES_TOK_419
		{
			get
			{
				return RC.GetStr("RES_TOK_419");
			}
		}
		public static string RES_TOK_4190
		{
			get
			{
				return RC.GetStr("RES_TOK_4190");
			}
		}
		public static string RES_TOK_4191
		{
			get
			{
				return RC.GetStr("RES_TOK_4191");
			}
		}
		public static string RES_TOK_4192
		{
			get
			{
				return RC.GetStr("RES_TOK_4192");
			}
		}
		public static string RES_TOK_4193
		{
			get
			{
				return RC.GetStr("RES_TOK_4193");
			}
		}
		public static string RES_TOK_4194
		{
			get
			{
				return RC.GetStr("RES_TOK_4194");
			}
		}
		public static string RES_TOK_4195
		{
			get
			{
				return RC.GetStr("RES_TOK_4195");
			}
		}
		public static string RES_TOK_4196
		{
			get
			{
				return RC.GetStr("RES_TOK_4196");
			}
		}
		public static string RES_TOK_4197
		{
			get
			{
				return RC.GetStr("RES_TOK_4197");
			}
		}
		public static string RES_TOK_4198
		{
			get
			{
				return RC.GetStr("RES_TOK_4198");
			}
		}
		public static string RES_TOK_4199
		{
			get
			{
				return RC.GetStr("RES_TOK_4199");
			}
		}
		/// <summary>
		/// RES_TOK_42 comes after RES_TOK_4199 because its second character '2' is greater than
		/// '1'. It comes before RES_TOK_420 because '42' is a prefix of '420'.
		/// </summary>
		public static string RES_TOK_42
		{
			get
			{
				return RC.GetStr("RES_TOK_42");
			}
		}
		public static string RES_TOK_420
		{
			get
			{
				return RC.GetStr("RES_TOK_420");
			}
		}
		public static string RES_TOK_4200
		{
			get
			{
				return RC.GetStr("RES_TOK_4200");
			}
		}
		public static string RES_TOK_4201
		{
			get
			{
				return RC.GetStr("RES_TOK_4201");
			}
		}
		public static string RES_TOK_4202
		{
			get
			{
				return RC.GetStr("RES_TOK_4202");
			}
		}
		public static string RES_TOK_4203
		{
			get
			{
				return RC.GetStr("RES_TOK_4203");
			}
		}
		public static string RES_TOK_4204
		{
			get
			{
				return RC.GetStr("RES_TOK_4204");
			}
		}
		public static string RES_TOK_4205
		{
			get
			{
				return RC.GetStr("RES_TOK_4205");
			}
		}
		public static string RES_TOK_4206
		{
			get
			{
				return RC.GetStr("RES_TOK_4206");
			}
		}
		public static string RES_TOK_4207
		{
			get
			{
				return RC.GetStr("RES_TOK_4207");
			}
		}
		public static string RES_TOK_4208
		{
			get
			{
				return RC.GetStr("RES_TOK_4208");
			}
		}
		public static string RES_TOK_4209
		{
			get
			{
				return RC.GetStr("RES_TOK_4209");
			}
		}
		public static string RES_TOK_421
		{
			get
			{
				return RC.GetStr("RES_TOK_421");
			}
		}
		public static string RES_TOK_4210
		{
			get
			{
				return RC.GetStr("RES_TOK_4210");
			}
		}
		public static string RES_TOK_4211
		{
			get
			{
				return RC.GetStr("RES_TOK_4211");
			}
		}
		public static string RES_TOK_4212
		{
			get
			{
				return RC.GetStr("RES_TOK_4212");
			}
		}
		public static string RES_TOK_4213
		{
			get
			{
				return RC.GetStr("RES_TOK_4213");
			}
		}
		public static string RES_TOK_4214
		{
			get
			{
				return RC.GetStr("RES_TOK_4214");
			}
		}
		public static string RES_TOK_4215
		{
			get
			{
				return RC.GetStr("RES_TOK_4215");
			}
		}
		public static string RES_TOK_4216
		{
			get
			{
				return RC.GetStr("RES_TOK_4216");
			}
		}
		public static string RES_TOK_4217
		{
			get
			{
				return RC.GetStr("RES_TOK_4217");
			}
		}
		public static string RES_TOK_4218
		{
			get
			{
				return RC.GetStr("RES_TOK_4218");
			}
		}
		public static string RES_TOK_4219
		{
			get
			{
				return RC.GetStr("RES_TOK_4219");
			}
		}
		public static string RES_TOK_422
		{
			get
			{
				return RC.GetStr("RES_TOK_422");
			}
		}
		public static string RES_TOK_4220
		{
			get
			{
				return RC.GetStr("RES_TOK_4220");
			}
		}
		public static string RES_TOK_4221
		{
			get
			{
				return RC.GetStr("RES_TOK_4221");
			}
		}
		public static string RES_TOK_4222
		{
			get
			{
				return RC.GetStr("RES_TOK_4222");
			}
		}
		public static string RES_TOK_4223
		{
			get
			{
				return RC.GetStr("RES_TOK_4223");
			}
		}
		public static string RES_TOK_4224
		{
			get
			{
				return RC.GetStr("RES_TOK_4224");
			}
		}
		public static string RES_TOK_4225
		{
			get
			{
				return RC.GetStr("RES_TOK_4225");
			}
		}
		public static string RES_TOK_4226
		{
			get
			{
				return RC.GetStr("RES_TOK_4226");
			}
		}
		public static string RES_TOK_4227
		{
			get
			{
				return RC.GetStr("RES_TOK_4227");
			}
		}
		public static string RES_TOK_4228
		{
			get
			{
				return RC.GetStr("RES_TOK_4228");
			}
		}
		public static string RES_TOK_4229
		{
			get
			{
				return RC.GetStr("RES_TOK_4229");
			}
		}
		public static string RES_TOK_423
		{
			get
			{
				return RC.GetStr("RES_TOK_423");
			}
		}
		public static string RES_TOK_4230
		{
			get
			{
				return RC.GetStr("RES_TOK_4230");
			}
		}
		public static string RES_TOK_4231
		{
			get
			{
				return RC.GetStr("RES_TOK_4231");
			}
		}
		public static string RES_TOK_4232
		{
			get
			{
				return RC.GetStr("RES_TOK_4232");
			}
		}
		public static string RES_TOK_4233
		{
			get
			{
				return RC.GetStr("RES_TOK_4233");
			}
		}
		public static string RES_TOK_4234
		{
			get
			{
				return RC.GetStr("RES_TOK_4234");
			}
		}
		public static string RES_TOK_4235
		{
			get
			{
				return RC.GetStr("RES_TOK_4235");
			}
		}
		public static string RES_TOK_4236
		{
			get
			{
				return RC.GetStr("RES_TOK_4236");
			}
		}
		public static string RES_TOK_4237
		{
			get
			{
				return RC.GetStr("RES_TOK_4237");
			}
		}
		public static string RES_TOK_4238
		{
			get
			{
				return RC.GetStr("RES_TOK_4238");
			}
		}
		public static string RES_TOK_4239
		{
			get
			{
				return RC.GetStr("RES_TOK_4239");
			}
		}
		public static string RES_TOK_424
		{
			get
			{
				return RC.GetStr("RES_TOK_424");
			}
		}
		public static string RES_TOK_4240
		{
			get
			{
				return RC.GetStr("RES_TOK_4240");
			}
		}
		public static string RES_TOK_4241
		{
			get
			{
				return RC.GetStr("RES_TOK_4241");
			}
		}
		public static string RES_TOK_4242
		{
			get
			{
				return RC.GetStr("RES_TOK_4242");
			}
		}
		public static string RES_TOK_4243
		{
			get
			{
				return RC.GetStr("RES_TOK_4243");
			}
		}
		public static string RES_TOK_4244
		{
			get
			{
				return RC.GetStr("RES_TOK_4244");
			}
		}
		public static string RES_TOK_4245
		{
			get
			{
				return RC.GetStr("RES_TOK_4245");
			}
		}
		public static string RES_TOK_4246
		{
			get
			{
				return RC.GetStr("RES_TOK_4246");
			}
		}
		public static string RES_TOK_4247
		{
			get
			{
				return RC.GetStr("RES_TOK_4247");
			}
		}
		public static string RES_TOK_4248
		{
			get
			{
				return RC.GetStr("RES_TOK_4248");
			}
		}
		public static string RES_TOK_4249
		{
			get
			{
				return RC.GetStr("RES_TOK_4249");
			}
		}
		public static string RES_TOK_425
		{
			get
			{
				return RC.GetStr("RES_TOK_425");
			}
		}
		public static string RES_TOK_4250
		{
			get
			{
				return RC.GetStr("RES_TOK_4250");
			}
		}
		public static string RES_TOK_4251
		{
			get
			{
				return RC.GetStr("RES_TOK_4251");
			}
		}
		public static string RES_TOK_4252
		{
			get
			{
				return RC.GetStr("RES_TOK_4252");
			}
		}
		public static string RES_TOK_4253
		{
			get
			{
				return RC.GetStr("RES_TOK_4253");
			}
		}
		public static string RES_TOK_4254
		{
			get
			{
				return RC.GetStr("RES_TOK_4254");
			}
		}
		public static string RES_TOK_4255
		{
			get
			{
				return RC.GetStr("RES_TOK_4255");
			}
		}
		public static string RES_TOK_4256
		{
			get
			{
				return RC.GetStr("RES_TOK_4256");
			}
		}
		public static string RES_TOK_4257
		{
			get
			{
				return RC.GetStr("RES_TOK_4257");
			}
		}
		public static string RES_TOK_4258
		{
			get
			{
				return RC.GetStr("RES_TOK_4258");
			}
		}
		public static string RES_TOK_4259
		{
			get
			{
				return RC.GetStr("RES_TOK_4259");
			}
		}
		public static string RES_TOK_426
		{
			get
			{
				return RC.GetStr("RES_TOK_426");
			}
		}
		public static string RES_TOK_4260
		{
			get
			{
				return RC.GetStr("RES_TOK_4260");
			}
		}
		public static string RES_TOK_4261
		{
			get
			{
				return RC.GetStr("RES_TOK_4261");
			}
		}
		public static string RES_TOK_4262
		{
			get
			{
				return RC.GetStr("RES_TOK_4262");
			}
		}
		public static string RES_TOK_4263
		{
			get
			{
				return RC.GetStr("RES_TOK_4263");
			}
		}
		public static string RES_TOK_4264
		{
			get
			{
				return RC.GetStr("RES_TOK_4264");
			}
		}
		public static string RES_TOK_4265
		{
			get
			{
				return RC.GetStr("RES_TOK_4265");
			}
		}
		public static string RES_TOK_4266
		{
			get
			{
				return RC.GetStr("RES_TOK_4266");
			}
		}
		public static string RES_TOK_4267
		{
			get
			{
				return RC.GetStr("RES_TOK_4267");
			}
		}
		public static string RES_TOK_4268
		{
			get
			{
				return RC.GetStr("RES_TOK_4268");
			}
		}
		public static string RES_TOK_4269
		{
			get
			{
				return RC.GetStr("RES_TOK_4269");
			}
		}
		public static string RES_TOK_427
		{
			get
			{
				return RC.GetStr("RES_TOK_427");
			}
		}
		public static string RES_TOK_4270
		{
			get
			{
				return RC.GetStr("RES_TOK_4270");
			}
		}
		public static string RES_TOK_4271
		{
			get
			{
				return RC.GetStr("RES_TOK_4271");
			}
		}
		public static string RES_TOK_4272
		{
			get
			{
				return RC.GetStr("RES_TOK_4272");
			}
		}
		public static string RES_TOK_4273
		{
			get
			{
				return RC.GetStr("RES_TOK_4273");
			}
		}
		public static string RES_TOK_4274
		{
			get
			{
				return RC.GetStr("RES_TOK_4274");
			}
		}
		public static string RES_TOK_4275
		{
			get
			{
				return RC.GetStr("RES_TOK_4275");
			}
		}
		public static string RES_TOK_4276
		{
			get
			{
				return RC.GetStr("RES_TOK_4276");
			}
		}
		public static string RES_TOK_4277
		{
			get
			{
				return RC.GetStr("RES_TOK_4277");
			}
		}
		public static string RES_TOK_4278
		{
			get
			{
				return RC.GetStr("RES_TOK_4278");
			}
		}
		public static string RES_TOK_4279
		{
			get
			{
				return RC.GetStr("RES_TOK_4279");
			}
		}
		public static string RES_TOK_428
		{
			get
			{
				return RC.GetStr("RES_TOK_428");
			}
		}
		public static string RES_TOK_4280
		{
			get
			{
				return RC.GetStr("RES_TOK_4280");
			}
		}
		public static string RES_TOK_4281
		{
			get
			{
				return RC.GetStr("RES_TOK_4281");
			}
		}
		public static string RES_TOK_4282
		{
			get
			{
				return RC.GetStr("RES_TOK_4282");
			}
		}
		public static string RES_TOK_4283
		{
			get
			{
				return RC.GetStr("RES_TOK_4283");
			}
		}
		public static string RES_TOK_4284
		{
			get
			{
				return RC.GetStr("RES_TOK_4284");
			}
		}
		public static string RES_TOK_4285
		{
			get
			{
				return RC.GetStr("RES_TOK_4285");
			}
		}
		public static string RES_TOK_4286
		{
			get
			{
				return RC.GetStr("RES_TOK_4286");
			}
		}
		public static string RES_TOK_4287
		{
			get
			{
				return RC.GetStr("RES_TOK_4287");
			}
		}
		public static string RES_TOK_4288
		{
			get
			{
				return RC.GetStr("RES_TOK_4288");
			}
		}
		public static string RES_TOK_4289
		{
			get
			{
				return RC.GetStr("RES_TOK_4289");
			}
		}
		public static string RES_TOK_429
		{
			get
			{
				return RC.GetStr("RES_TOK_429");
			}
		}
		public static string RES_TOK_4290
		{
			get
			{
				return RC.GetStr("RES_TOK_4290");
			}
		}
		public static string RES_TOK_4291
		{
			get
			{
				return RC.GetStr("RES_TOK_4291");
			}
		}
		public static string RES_TOK_4292
		{
			get
			{
				return RC.GetStr("RES_TOK_4292");
			}
		}
		public static string RES_TOK_4293
		{
			get
			{
				return RC.GetStr("RES_TOK_4293");
			}
		}
		public static string RES_TOK_4294
		{
			get
			{
				return RC.GetStr("RES_TOK_4294");
			}
		}
		public static string RES_TOK_4295
		{
			get
			{
				return RC.GetStr("RES_TOK_4295");
			}
		}
		public static string RES_TOK_4296
		{
			get
			{
				return RC.GetStr("RES_TOK_4296");
			}
		}
		public static string RES_TOK_4297
		{
			get
			{
				return RC.GetStr("RES_TOK_4297");
			}
		}
		public static string RES_TOK_4298
		{
			get
			{
				return RC.GetStr("RES_TOK_4298");
			}
		}
		public static string RES_TOK_4299
		{
			get
			{
				return RC.GetStr("RES_TOK_4299");
			}
		}
		/// <summary>
		/// RES_TOK_43 follows RES_TOK_4299 and precedes RES_TOK_430 by the same prefix rule used
		/// for RES_TOK_42.
		/// </summary>
		public static string RES_TOK_43
		{
			get
			{
				return RC.GetStr("RES_TOK_43");
			}
		}
		public static string RES_TOK_430
		{
			get
			{
				return RC.GetStr("RES_TOK_430");
			}
		}
		public static string RES_TOK_4300
		{
			get
			{
				return RC.GetStr("RES_TOK_4300");
			}
		}
		public static string RES_TOK_4301
		{
			get
			{
				return RC.GetStr("RES_TOK_4301");
			}
		}
		public static string RES_TOK_4302
		{
			get
			{
				return RC.GetStr("RES_TOK_4302");
			}
		}
		public static string RES_TOK_4303
		{
			get
			{
				return RC.GetStr("RES_TOK_4303");
			}
		}
		public static string RES_TOK_4304
		{
			get
			{
				return RC.GetStr("RES_TOK_4304");
			}
		}
		public static string RES_TOK_4305
		{
			get
			{
				return RC.GetStr("RES_TOK_4305");
			}
		}
		public static string RES_TOK_4306
		{
			get
			{
				return RC.GetStr("RES_TOK_4306");
			}
		}
		public static string RES_TOK_4307
		{
			get
			{
				return RC.GetStr("RES_TOK_4307");
			}
		}
		public static string RES_TOK_4308
		{
			get
			{
				return RC.GetStr("RES_TOK_4308");
			}
		}
		public static string RES_TOK_4309
		{
			get
			{
				return RC.GetStr("RES_TOK_4309");
			}
		}
		public static string RES_TOK_431
		{
			get
			{
				return RC.GetStr("RES_TOK_431");
			}
		}
		public static string RES_TOK_4310
		{
			get
			{
				return RC.GetStr("RES_TOK_4310");
			}
		}
		public static string RES_TOK_4311
		{
			get
			{
				return RC.GetStr("RES_TOK_4311");
			}
		}
		public static string RES_TOK_4312
		{
			get
			{
				return RC.GetStr("RES_TOK_4312");
			}
		}
		public static string RES_TOK_4313
		{
			get
			{
				return RC.GetStr("RES_TOK_4313");
			}
		}
		public static string RES_TOK_4314
		{
			get
			{
				return RC.GetStr("RES_TOK_4314");
			}
		}
		public static string RES_TOK_4315
		{
			get
			{
				return RC.GetStr("RES_TOK_4315");
			}
		}
		public static string RES_TOK_4316
		{
			get
			{
				return RC.GetStr("RES_TOK_4316");
			}
		}
		public static string RES_TOK_4317
		{
			get
			{
				return RC.GetStr("RES_TOK_4317");
			}
		}
		public static string RES_TOK_4318
		{
			get
			{
				return RC.GetStr("RES_TOK_4318");
			}
		}
		public static string RES_TOK_4319
		{
			get
			{
				return RC.GetStr("RES_TOK_4319");
			}
		}
		public static string RES_TOK_432
		{
			get
			{
				return RC.GetStr("RES_TOK_432");
			}
		}
		public static string RES_TOK_4320
		{
			get
			{
				return RC.GetStr("RES_TOK_4320");
			}
		}
		public static string RES_TOK_4321
		{
			get
			{
				return RC.GetStr("RES_TOK_4321");
			}
		}
		public static string RES_TOK_4322
		{
			get
			{
				return RC.GetStr("RES_TOK_4322");
			}
		}
		public static string RES_TOK_4323
		{
			get
			{
				return RC.GetStr("RES_TOK_4323");
			}
		}
		public static string RES_TOK_4324
		{
			get
			{
				return RC.GetStr("RES_TOK_4324");
			}
		}
		public static string RES_TOK_4325
		{
			get
			{
				return RC.GetStr("RES_TOK_4325");
			}
		}
		public static string RES_TOK_4326
		{
			get
			{
				return RC.GetStr("RES_TOK_4326");
			}
		}
		public static string RES_TOK_4327
		{
			get
			{
				return RC.GetStr("RES_TOK_4327");
			}
		}
		public static string RES_TOK_4328
		{
			get
			{
				return RC.GetStr("RES_TOK_4328");
			}
		}
		public static string RES_TOK_4329
		{
			get
			{
				return RC.GetStr("RES_TOK_4329");
			}
		}
		public static string RES_TOK_433
		{
			get
			{
				return RC.GetStr("RES_TOK_433");
			}
		}
		public static string RES_TOK_4330
		{
			get
			{
				return RC.GetStr("RES_TOK_4330");
			}
		}
		public static string RES_TOK_4331
		{
			get
			{
				return RC.GetStr("RES_TOK_4331");
			}
		}
		public static string RES_TOK_4332
		{
			get
			{
				return RC.GetStr("RES_TOK_4332");
			}
		}
		/// <summary>
		/// RES_TOK_43320 is placed by its characters, not its numeric value. It shares the prefix
		/// '4332' with RES_TOK_4332 and is longer, so it comes after it. Its fifth character '2' is
		/// less than the '3' in '4333', so it comes before RES_TOK_4333.
		/// </summary>
		public static string RES_TOK_43320
		{
			get
			{
				return RC.GetStr("RES_TOK_43320");
			}
		}
		public static string RES_TOK_4333
		{
			get
			{
				return RC.GetStr("RES_TOK_4333");
			}
		}
		public static string RES_TOK_4334
		{
			get
			{
				return RC.GetStr("RES_TOK_4334");
			}
		}
		public static string RES_TOK_4335
		{
			get
			{
				return RC.GetStr("RES_TOK_4335");
			}
		}
		public static string RES_TOK_4336
		{
			get
			{
				return RC.GetStr("RES_TOK_4336");
			}
		}
		public static string RES_TOK_4338
		{
			get
			{
				return RC.GetStr("RES_TOK_4338");
			}
		}
		public static string RES_TOK_4339
		{
			get
			{
				return RC.GetStr("RES_TOK_4339");
			}
		}
		public static string RES_TOK_434
		{
			get
			{
				return RC.GetStr("RES_TOK_434");
			}
		}
		public static string RES_TOK_4340
		{
			get
			{
				return RC.GetStr("RES_TOK_4340");
			}
		}
		public static string RES_TOK_4341
		{
			get
			{
				return RC.GetStr("RES_TOK_4341");
			}
		}
		public static string RES_TOK_4342
		{
			get
			{
				return RC.GetStr("RES_TOK_4342");
			}
		}
		public static string RES_TOK_4343
		{
			get
			{
				return RC.GetStr("RES_TOK_4343");
			}
		}
		public static string RES_TOK_4345
		{
			get
			{
				return RC.GetStr("RES_TOK_4345");
			}
		}
		public static string RES_TOK_4346
		{
			get
			{
				return RC.GetStr("RES_TOK_4346");
			}
		}
		public static string RES_TOK_4347
		{
			get
			{
				return RC.GetStr("RES_TOK_4347");
			}
		}
		public static string RES_TOK_4349
		{
			get
			{
				return RC.GetStr("RES_TOK_4349");
			}
		}
		public static string RES_TOK_435
		{
			get
			{
				return RC.GetStr("RES_TOK_435");
			}
		}
		public static string RES_TOK_4350
		{
			get
			{
				return RC.GetStr("RES_TOK_4350");
			}
		}
		public static string RES_TOK_4351
		{
			get
			{
				return RC.GetStr("RES_TOK_4351");
			}
		}
		public static string RES_TOK_4352
		{
			get
			{
				return RC.GetStr("RES_TOK_4352");
			}
		}
		public static string RES_TOK_4354
		{
			get
			{
				return RC.GetStr("RES_TOK_4354");
			}
		}
		public static string RES_TOK_4355
		{
			get
			{
				return RC.GetStr("RES_TOK_4355");
			}
		}
		public static string RES_TOK_4356
		{
			get
			{
				return RC.GetStr("RES_TOK_4356");
			}
		}
		public static string RES_TOK_4357
		{
			get
			{
				return RC.GetStr("RES_TOK_4357");
			}
		}
		public static string RES_TOK_4358
		{
			get
			{
				return RC.GetStr("RES_TOK_4358");
			}
		}
		public static string RES_TOK_4359
		{
			get
			{
				return RC.GetStr("RES_TOK_4359");
			}
		}
		public static string RES_TOK_436
		{
			get
			{
				return RC.GetStr("RES_TOK_436");
			}
		}
		public static string RES_TOK_4360
		{
			get
			{
				return RC.GetStr("RES_TOK_4360");
			}
		}
		public static string RES_TOK_4361
		{
			get
			{
				return RC.GetStr("RES_TOK_4361");
			}
		}
		public static string RES_TOK_4362
		{
			get
			{
				return RC.GetStr("RES_TOK_4362");
			}
		}
		public static string RES_TOK_4363
		{
			get
			{
				return RC.GetStr("RES_TOK_4363");
			}
		}
		public static string RES_TOK_4364
		{
			get
			{
				return RC.GetStr("RES_TOK_4364");
			}
		}
		public static string RES_TOK_4365
		{
			get
			{
				return RC.GetStr("RES_TOK_4365");
			}
		}
		public static string RES_TOK_4366
		{
			get
			{
				return RC.GetStr("RES_TOK_4366");
			}
		}
		public static string RES_TOK_4367
		{
			get
			{
				return RC.GetStr("RES_TOK_4367");
			}
		}
		public static string RES_TOK_4368
		{
			get
			{
				return RC.GetStr("RES_TOK_4368");
			}
		}
		public static string RES_TOK_4369
		{
			get
			{
				return RC.GetStr("RES_TOK_4369");
			}
		}
		public static string RES_TOK_437
		{
			get
			{
				return RC.GetStr("RES_TOK_437");
			}
		}
		public static string RES_TOK_4370
		{
			get
			{
				return RC.GetStr("RES_TOK_4370");
			}
		}
		public static string RES_TOK_4371
		{
			get
			{
				return RC.GetStr("RES_TOK_4371");
			}
		}
		public static string RES_TOK_4372
		{
			get
			{
				return RC.GetStr("RES_TOK_4372");
			}
		}
		public static string RES_TOK_4373
		{
			get
			{
				return RC.GetStr("RES_TOK_4373");
			}
		}
		public static string RES_TOK_4374
		{
			get
			{
				return RC.GetStr("RES_TOK_4374");
			}
		}
		public static string RES_TOK_4375
		{
			get
			{
				return RC.GetStr("RES_TOK_4375");
			}
		}
		public static string RES_TOK_4376
		{
			get
			{
				return RC.GetStr("RES_TOK_4376");
			}
		}
		public static string RES_TOK_4377
		{
			get
			{
				return RC.GetStr("RES_TOK_4377");
			}
		}
		public static string RES_TOK_4378
		{
			get
			{
				return RC.GetStr("RES_TOK_4378");
			}
		}
		public static string RES_TOK_4379
		{
			get
			{
				return RC.GetStr("RES_TOK_4379");
			}
		}
		public static string RES_TOK_438
		{
			get
			{
				return RC.GetStr("RES_TOK_438");
			}
		}
		public static string RES_TOK_4380
		{
			get
			{
				return RC.GetStr("RES_TOK_4380");
			}
		}
		public static string RES_TOK_4381
		{
			get
			{
				return RC.GetStr("RES_TOK_4381");
			}
		}
		public static string RES_TOK_4382
		{
			get
			{
				return RC.GetStr("RES_TOK_4382");
			}
		}
		public static string RES_TOK_4383
		{
			get
			{
				return RC.GetStr("RES_TOK_4383");
			}
		}
		public static string RES_TOK_4384
		{
			get
			{
				return RC.GetStr("RES_TOK_4384");
			}
		}
		public static string RES_TOK_4385
		{
			get
			{
				return RC.GetStr("RES_TOK_4385");
			}
		}
		public static string RES_TOK_4386
		{
			get
			{
				return RC.GetStr("RES_TOK_4386");
			}
		}
		public static string RES_TOK_4387
		{
			get
			{
				return RC.GetStr("RES_TOK_4387");
			}
		}
		public static string RES_TOK_4388
		{
			get
			{
				return RC.GetStr("RES_TOK_4388");
			}
		}
		public static string RES_TOK_4389
		{
			get
			{
				return RC.GetStr("RES_TOK_4389");
			}
		}
		public static string RES_TOK_439
		{
			get
			{
				return RC.GetStr("RES_TOK_439");
			}
		}
		public static string RES_TOK_4390
		{
			get
			{
				return RC.GetStr("RES_TOK_4390");
			}
		}
		public static string RES_TOK_4391
		{
			get
			{
				return RC.GetStr("RES_TOK_4391");
			}
		}
		public static string RES_TOK_4392
		{
			get
			{
				return RC.GetStr("RES_TOK_4392");
			}
		}
		public static string RES_TOK_4393
		{
			get
			{
				return RC.GetStr("RES_TOK_4393");
			}
		}
		public static string RES_TOK_4394
		{
			get
			{
				return RC.GetStr("RES_TOK_4394");
			}
		}
		public static string RES_TOK_4395
		{
			get
			{
				return RC.GetStr("RES_TOK_4395");
			}
		}
		public static string RES_TOK_4396
		{
			get
			{
				return RC.GetStr("RES_TOK_4396");
			}
		}
		public static string RES_TOK_4397
		{
			get
			{
				return RC.GetStr("RES_TOK_4397");
			}
		}
		public static string RES_TOK_4398
		{
			get
			{
				return RC.GetStr("RES_TOK_4398");
			}
		}
		public static string RES_TOK_4399
		{
			get
			{
				return RC.GetStr("RES_TOK_4399");
			}
		}
		/// <summary>
		/// RES_TOK_44 follows RES_TOK_4399 and precedes RES_TOK_440, again because '44' is greater
		/// than '43' at the second character and is a prefix of '440'.
		/// </summary>
		public static string RES_TOK_44
		{
			get
			{
				return RC.GetStr("RES_TOK_44");
			}
		}
		public static string RES_TOK_440
		{
			get
			{
				return RC.GetStr("RES_TOK_440");
			}
		}
		public static string RES_TOK_4400
		{
			get
			{
				return RC.GetStr("RES_TOK_4400");
			}
		}
		public static string RES_TOK_4401
		{
			get
			{
				return RC.GetStr("RES_TOK_4401");
			}
		}
		public static string RES_TOK_4402
		{
			get
			{
				return RC.GetStr("RES_TOK_4402");
			}
		}
		public static string RES_TOK_4403
		{
			get
			{
				return RC.GetStr("RES_TOK_4403");
			}
		}
		public static string RES_TOK_4404
		{
			get
			{
				return RC.GetStr("RES_TOK_4404");
			}
		}
		public static string RES_TOK_4405
		{
			get
			{
				return RC.GetStr("RES_TOK_4405");
			}
		}
		public static string RES_TOK_4406
		{
			get
			{
				return RC.GetStr("RES_TOK_4406");
			}
		}
		public static string RES_TOK_4407
		{
			get
			{
				return RC.GetStr("RES_TOK_4407");
			}
		}
		public static string RES_TOK_4408
		{
			get
			{
				return RC.GetStr("RES_TOK_4408");
			}
		}
		public static string RES_TOK_4409
		{
			get
			{
				return RC.GetStr("RES_TOK_4409");
			}
		}
		public static string RES_TOK_441
		{
			get
			{
				return RC.GetStr("RES_TOK_441");
			}
		}
		public static string RES_TOK_4410
		{
			get
			{
				return RC.GetStr("RES_TOK_4410");
			}
		}
		public static string RES_TOK_4411
		{
			get
			{
				return RC.GetStr("RES_TOK_4411");
			}
		}
		public static string RES_TOK_4412
		{
			get
			{
				return RC.GetStr("RES_TOK_4412");
			}
		}
		public static string RES_TOK_4413
		{
			get
			{
				return RC.GetStr("RES_TOK_4413");
			}
		}
		public static string RES_TOK_4414
		{
			get
			{
				return RC.GetStr("RES_TOK_4414");
			}
		}
		public static string RES_TOK_4415
		{
			get
			{
				return RC.GetStr("RES_TOK_4415");
			}
		}
		public static string RES_TOK_4416
		{
			get
			{
				return RC.GetStr("RES_TOK_4416");
			}
		}
		public static string RES_TOK_4417
		{
			get
			{
				return RC.GetStr("RES_TOK_4417");
			}
		}
		public static string RES_TOK_4418
		{
			get
			{
				return RC.GetStr("RES_TOK_4418");
			}
		}
		public static string RES_TOK_4419
		{
			get
			{
				return RC.GetStr("RES_TOK_4419");
			}
		}
		public static string RES_TOK_442
		{
			get
			{
				return RC.GetStr("RES_TOK_442");
			}
		}
		public static string RES_TOK_4420
		{
			get
			{
				return RC.GetStr("RES_TOK_4420");
			}
		}
		public static string RES_TOK_4421
		{
			get
			{
				return RC.GetStr("RES_TOK_4421");
			}
		}
		public static string RES_TOK_4422
		{
			get
			{
				return RC.GetStr("RES_TOK_4422");
			}
		}
		public static string RES_TOK_4423
		{
			get
			{
				return RC.GetStr("RES_TOK_4423");
			}
		}
		public static string RES_TOK_4424
		{
			get
			{
				return RC.GetStr("RES_TOK_4424");
			}
		}
		public static string RES_TOK_4425
		{
			get
			{
				return RC.GetStr("RES_TOK_4425");
			}
		}
		public static string RES_TOK_4426
		{
			get
			{
				return RC.GetStr("RES_TOK_4426");
			}
		}
		public static string RES_TOK_4427
		{
			get
			{
				return RC.GetStr("RES_TOK_4427");
			}
		}
		public static string RES_TOK_4428
		{
			get
			{
				return RC.GetStr("RES_TOK_4428");
			}
		}
		public static string RES_TOK_4429
		{
			get
			{
				return RC.GetStr("RES_TOK_4429");
			}
		}
		public static string RES_TOK_443
		{
			get
			{
				return RC.GetStr("RES_TOK_443");
			}
		}
		public static string RES_TOK_4430
		{
			get
			{
				return RC.GetStr("RES_TOK_4430");
			}
		}
		public static string RES_TOK_4431
		{
			get
			{
				return RC.GetStr("RES_TOK_4431");
			}
		}
		/// <summary>
		/// This is the last property in this run. Like every other getter, it performs its own
		/// RC.GetStr call on each read, so repeated reads can each trigger a separate lookup.
		/// </summary>
		public static string RES_TOK_4432
		{
			get
			{
				return RC.GetStr("RES_TOK_4432");
			}
		}
	}
}
