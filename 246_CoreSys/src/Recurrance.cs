namespace Core.Sys {
    public enum Recurrance {
        /// <summary> Unknwon is defaulted to UNTIL you change it to one of the others</summary>
        Unknown,
        ZeroToOne,
        One,
        ZeroToThree,
        ZeroToMany,
        OneToMany,
        /// <summary> Not shown in eblocks</summary>
        Hide
    }
}
