namespace RENMETEC
{
    /// <summary>
    /// エラーダイアログのタイトルとメッセージ
    /// </summary>
    internal static class Strings
    {
        /// <summary>エンジンのエラーダイアログのタイトル</summary>
        internal const string ENGINE_ERROR = "エンジンエラー";

        /// <summary>エンジン初期化時、対応していないモーションタイプ</summary>
        internal const string NOT_SUPPORTED_MOTIONTYPE = "対応していないモーションタイプです。";

        /// <summary>GMSP プロパティのエラー（エラーコード 4）</summary>
        internal const string GMSP_PROP_ERROR_99 = "GMSPプロパティの処理中に不明なエラーが発生しました。";

        /// <summary>GMSP プロパティのエラー（{0} = エラーコード）</summary>
        internal const string GMSP_PROP_ERROR = "GMSPプロパティの処理中にエラーが発生しました。（エラーコード：{0}）";

        /// <summary>BMP出力の保存エラー</summary>
        internal const string BMP_EXPORT_SAVE_ERROR1 = "BMP出力の保存中にエラーが発生しました。";
    }
}
