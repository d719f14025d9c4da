/*
 * Holds the revival table read from exported spreadsheet data and finds rows by ID. Each
 * RebornDefine record gets ID, StartStep, BaseStarCount, Step and AddStarCount from tagged integer
 * fields. After the whole stream is read, the list is indexed by ID, and GetRebornByID answers
 * from that index.
 */
namespace Zalvora.XlsxReader
{
public class TDReborn
{
	
	// @生成的代码(begin)
// 实现表格读取接口
public static void Deserialize( TDReborn ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0xa0000:	
						
				{
                    // Rows stay in file order in Reborn; only the index depends on ID.
                    ins.Reborn.Add( reader.ReadStruct<RebornDefine>(RebornDefineDeserializeHandler) );
				}
				break;

             
        }
    }


	for( int i = 0 ; i < ins.Reborn.Count; i++ )
	{
	   var recordData = ins.Reborn[i];
	   // Duplicate IDs make Dictionary.Add throw, which stops the load partway through.
	   ins._RebornByID.Add(recordData.ID, recordData);
	}

}	

public static void Deserialize( RebornDefine ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    // Reads tags until ReadTag returns -1 and assigns each recognised field as it arrives, so
    // field order within a record does not matter.
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0x10000:
					
                    ins.ID = reader.ReadInt32();
                    break;
                
				case 0x10001:
					
                    ins.StartStep = reader.ReadInt32();
                    break;
                
				case 0x10002:
					
                    ins.BaseStarCount = reader.ReadInt32();
                    break;
                
				case 0x10003:
					
                    ins.Step = reader.ReadInt32();
                    break;
                
				case 0x10004:
					
                    ins.AddStarCount = reader.ReadInt32();
                    break;
                


             
        }
    }


}





// 表格反序列化實現
private static tabtoy.DeserializeHandler<TDReborn> TDRebornDeserializeHandler = Deserialize;
private static tabtoy.DeserializeHandler<RebornDefine> RebornDefineDeserializeHandler = Deserialize;

// @生成的代码(end)
	

	public tabtoy.Logger TableLogger = new tabtoy.Logger();

	// 原始数据列表
	public System.Collections.Generic.List<RebornDefine> Reborn = new System.Collections.Generic.List<RebornDefine>();

	
	// [ID]的索引实现
	private System.Collections.Generic.Dictionary< int ,RebornDefine > _RebornByID = new System.Collections.Generic.Dictionary< int ,RebornDefine >();
	
	// 获取索引数据
	public RebornDefine GetRebornByID( int ID, RebornDefine def = null )
	{
		 RebornDefine ret;
		 if ( _RebornByID.TryGetValue(ID, out ret) )
		 {
		 	return ret;
		 }

		// A missing ID with no fallback is logged through TableLogger, and the caller receives
		// null.
		if (def == null)
		{
			TableLogger.ErrorLine( "GetRebornByID failed, ID: {0}", ID );
		}
		 return def;
	}

		
}
}
