namespace NTFMaster.Registers
{
    /// <summary>
    /// 処方レジスタ
    /// </summary>
    public enum DispoRegisterName
    {
        /// <summary>処方レジスタ0：適正流量</summary>
        FLW_RATING,                 // 処方レジスタ0
        /// <summary>処方レジスタ1：流量出力カットオフ</summary>
        FLW_OUT_CUTOFF,             // 処方レジスタ1
        /// <summary>処方レジスタ2：NTFヒーター電圧</summary>
        NTF_HEATER_VOLT,            // 処方レジスタ2
        /// <summary>処方レジスタ3：NTFヒーター時間</summary>
        NTF_HEATER_mSEC,            // 処方レジスタ3
        /// <summary>処方レジスタ4：NTFのQ値１</summary>
        NTF_Q1_CIRCA,               // 処方レジスタ4
        /// <summary>処方レジスタ5：NTFのQ値２</summary>
        NTF_Q2_CIRCA,               // 処方レジスタ5
        /// <summary>処方レジスタ6：NTFの振幅最大値１</summary>
        NTF_AMP1_MAX,               // 処方レジスタ6
        /// <summary>処方レジスタ7：NTFの振幅最小値１</summary>
        NTF_AMP1_MIN,               // 処方レジスタ7
        /// <summary>処方レジスタ8：NTFの振幅最大値２</summary>
        NTF_AMP2_MAX,               // 処方レジスタ8
        /// <summary>処方レジスタ9：NTFの振幅最小値２</summary>
        NTF_AMP2_MIN,               // 処方レジスタ9
        /// <summary>処方レジスタ10：流量メジアン処理値</summary>
        FLW_OUT_MOV_AVE,            // 処方レジスタ10
        /// <summary>処方レジスタ11：ランプアップ時ゼロ化</summary>
        NTF_RAMP_UP_ZERO,           // 処方レジスタ11
        /// <summary>処方レジスタ12：ランプダウン時ゼロ化</summary>
        NTF_RAMP_DOWN_ZERO,         // 処方レジスタ12
        /// <summary>
        /// Holds register position 13 so that MODEL_CODE stays at 14 and every later recipe
        /// register keeps its number. Each member's value is its position in this list, and that
        /// value is the register position on the unit. Removing or moving this entry would shift
        /// MODEL_CODE through SERIAL_SENS down by one, so the host would read and write the wrong
        /// registers. Keep it even though nothing names a meaning for it.
        /// </summary>
        DUMMY_BYTE_1,               // 処方レジスタ13
        /// <summary>処方レジスタ14：モデルコード</summary>
        MODEL_CODE,                 // 処方レジスタ14
        /// <summary>処方レジスタ15：濃度１測定値のタウ値雑音１</summary>
        TAU1_C1,                    // 処方レジスタ15
        /// <summary>処方レジスタ16：濃度２測定値のタウ値雑音１</summary>
        TAU2_C1,                    // 処方レジスタ16
        /// <summary>処方レジスタ17：濃度１測定値の帯域制限１</summary>
        DPOT_SENS1_SPAN,            // 処方レジスタ17
        /// <summary>処方レジスタ18：濃度２測定値の帯域制限１</summary>
        DPOT_SENS2_SPAN,            // 処方レジスタ18
        /// <summary>処方レジスタ19：濃度１測定値の帯域制限２</summary>
        DPOT_SENS1_OFFSET,          // 処方レジスタ19
        /// <summary>処方レジスタ20：濃度２測定値の帯域制限２</summary>
        DPOT_SENS2_OFFSET,          // 処方レジスタ20
        /// <summary>処方レジスタ21：NTFセンサ番号</summary>
        SERIAL_SENS,                // 処方レジスタ21
    }
}
