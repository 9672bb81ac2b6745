namespace NTFMaster.Registers
{
    /// <summary>
    /// NTFログレジスタ
    /// </summary>
    public enum NTFLogRegisterName
    {
        /// <summary>ダミー(必ず０を入れること)</summary>
        DUMMY_0,                            // 0
        /// <summary>計算サンプル回数</summary>
        CULC_SAMPLE_NO,                     // 1
        /// <summary>現流量</summary>
        FLW_NOW,                            // 2
        /// <summary>増減直前の流量</summary>
        FLW_DRUG_CNG_AGO,                   // 3
        /// <summary>Tau1</summary>
        TAU1,                               // 4
        /// <summary>Tau2</summary>
        TAU2,                               // 5
        /// <summary>a1</summary>
        A1,                                 // 6
        /// <summary>a2</summary>
        A2,                                 // 7
        /// <summary>b1</summary>
        B1,                                 // 8
        /// <summary>b2</summary>
        B2,                                 // 9
        /// <summary>C1</summary>
        C1,                                 // 10
        /// <summary>C2</summary>
        C2,                                 // 11
        /// <summary>振幅param1</summary>
        AMP1,                               // 12
        /// <summary>振幅param2</summary>
        AMP2,                               // 13
        /// <summary>Q値1</summary>
        Q1,                                 // 14
        /// <summary>Q値2</summary>
        Q2,                                 // 15
        /// <summary>Q値AVE</summary>
        Q_AVE,                              // 16
        /// <summary>ダミー(必ず０を入れること)</summary>
        DUMMY_1,                            // 17
    }
}
