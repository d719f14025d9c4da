/*
 * Holds the localized text table read from exported spreadsheet data and maps a key to its Chinese
 * or English string. The outer Deserialize reads each record through the LanguageDefine overload,
 * then builds the key index that lookups use. GetText fetches the loaded table from ConfigManager
 * on first use and caches the system language.
 */
namespace Zalvora.XlsxReader
{
public class TDLanguage
{
	
	// @生成的代码(begin)
// 实现表格读取接口
public static void Deserialize( TDLanguage ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0xa0000:	
						
				{
                    // Each record tag appends one row; the index is built only after the stream
                    // ends.
                    ins.Language.Add( reader.ReadStruct<LanguageDefine>(LanguageDefineDeserializeHandler) );
				}
				break;

             
        }
    }


	for( int i = 0 ; i < ins.Language.Count; i++ )
	{
	   var recordData = ins.Language[i];
	   // A duplicate Key makes Dictionary.Add throw, which ends deserialization.
	   ins._LanguageByKey.Add(recordData.Key, recordData);
	}

}	

public static void Deserialize( LanguageDefine ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0x60000:	
					
                    ins.Key = reader.ReadString();
                    break;
                
				case 0x60001:	
					
                    ins.CN = reader.ReadString();
                    break;
                
				case 0x60002:	
					
                    ins.EN = reader.ReadString();
                    break;
                


             
        }
    }


}





// 表格反序列化實現
private static tabtoy.DeserializeHandler<TDLanguage> TDLanguageDeserializeHandler = Deserialize;
private static tabtoy.DeserializeHandler<LanguageDefine> LanguageDefineDeserializeHandler = Deserialize;

// @生成的代码(end)
	

	public tabtoy.Logger TableLogger = new tabtoy.Logger();

	// 原始数据列表
	public System.Collections.Generic.List<LanguageDefine> Language = new System.Collections.Generic.List<LanguageDefine>();

	
	// [key]的索引实现
	private System.Collections.Generic.Dictionary< string ,LanguageDefine > _LanguageByKey = new System.Collections.Generic.Dictionary< string ,LanguageDefine >();
	
	// 获取索引数据
	public LanguageDefine GetLanguageByKey( string Key, LanguageDefine def = null )
	{
		 LanguageDefine ret;
		 if ( _LanguageByKey.TryGetValue(Key, out ret) )
		 {
		 	return ret;
		 }

		// The error is logged only when the caller gave no fallback; otherwise def is returned
		// without a log.
		if (def == null)
		{
			TableLogger.ErrorLine( "GetLanguageByKey failed, Key: {0}", Key );
		}
		 return def;
	}

	
	
	static private UnityEngine.SystemLanguage mCurLan = UnityEngine.SystemLanguage.Unknown;
	static public void SetCurLanguage()
	{
		mCurLan = UnityEngine.Application.systemLanguage;
	}

	static public string GetText(string key)
	{
		if (mCfg == null)
			mCfg = Zalvora.Common.TSingleton<ConfigManager>.S.GetConfig<TDLanguage>();
		LanguageDefine languageDefine = mCfg.GetLanguageByKey(key);
		// The language is read once and kept, so a later system change applies only after
		// SetCurLanguage is called again.
		if(mCurLan == UnityEngine.SystemLanguage.Unknown)
			SetCurLanguage();

		// Only ChineseSimplified picks CN; every other language, including Chinese, gets EN. A
		// missing key is logged above and shows as the key itself.
		if(languageDefine == null)
		{
			return key;
		}
		if(mCurLan == UnityEngine.SystemLanguage.ChineseSimplified)
		{
			return languageDefine.CN;
		}
		else
		{
			return languageDefine.EN;
		}
	}
	//用于获取文本的类
	static TDLanguage mCfg = null;
}
}
