namespace Core.Data {
	/// <summary>
	/// Values are explicit, so they must not be renumbered; Unknown is -1 and sits outside the
	/// others.
	/// </summary>
	public enum InstanceType {
		Unknown = -1,
		Flooring = 0,
		WorkItem = 1,
		Contents = 2,
		Report = 3,
		Full = 4,
		MeasurementProvider = 5,
		Interview = 6,
        Mobile = 7,
        JalterelOnline = 8,
        // Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
        XCO = 9,
        CloudLinkPSA = 10,
        // Named by Core.Busi (075's RealTTrainBusi: the online training instances' help tags), which no version of the enum held; added at the end, no number moved.
        TTrainerOnline = 11,
        TTrainerOnlineSandBox = 12,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        System = 13,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        DLL = 14,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        All = 15,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Admin = 16,
	}
}
