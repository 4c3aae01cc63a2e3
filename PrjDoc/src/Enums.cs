/*
 * Enumerations of database tables and report kinds, each member with an explicit integer value.
 */
namespace PrjDoc
{
    /// <summary>
    /// DBName.ToString() forms exported CSV file names, so renaming a member changes those names.
    /// </summary>
    public enum DBName
    {
        保存年 = 0,
        定型文 = 1,
        大分類 = 2,
        中分類 = 3,
        小分類 = 4,
        文書 = 5,
        文書CSV = 6,
        文書CSV取込 = 7,
        発信人 = 8,
        受信人 = 9,
        開催地 = 10,
        場所 = 11,
        配布先 = 12,
        分類 = 13,
    }

    public enum ReportName
    {
        ラベル = 0,
        回答期限 = 1,
        発送文書書式 = 2,
        回答文書書式 = 3,
        基準表 = 4,
        決済伺い書 = 5,
        受付文書一覧 = 6,
        修正内容 = 7,
        出張予定一覧 = 8,
        背ラベル = 9,
        配布先別文書一覧 = 10,
        発送文書一覧 = 11,
        分類別文書一覧 = 12,
        文書件名一覧 = 13,
        文書発送かがみ = 14,
    }
}
