/*
 * Holds the scene table read from exported spreadsheet data and finds rows by ID. Each SceneDefine
 * record takes ID, Name and ItemCount. After all records are read, the list is indexed by ID, and
 * GetSceneByID serves lookups from that index.
 */
namespace Zalvora.XlsxReader
{
public class TDScene
{
	
	// @生成的代码(begin)
// 实现表格读取接口
public static void Deserialize( TDScene ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0xa0000:	
						
				{
                    // Appending keeps Scene in data order, independent of the ID values.
                    ins.Scene.Add( reader.ReadStruct<SceneDefine>(SceneDefineDeserializeHandler) );
				}
				break;

             
        }
    }


	for( int i = 0 ; i < ins.Scene.Count; i++ )
	{
	   var recordData = ins.Scene[i];
	   // A repeated ID makes Dictionary.Add throw and stops the table load.
	   ins._SceneByID.Add(recordData.ID, recordData);
	}

}	

public static void Deserialize( SceneDefine ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    // Each field is set when its tag arrives, so tag order within a record does not matter.
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0x10000:
					
                    ins.ID = reader.ReadInt32();
                    break;
                
				case 0x60001:	
					
                    ins.Name = reader.ReadString();
                    break;
                
				case 0x10002:
					
                    ins.ItemCount = reader.ReadInt32();
                    break;
                


             
        }
    }


}





// 表格反序列化實現
private static tabtoy.DeserializeHandler<TDScene> TDSceneDeserializeHandler = Deserialize;
private static tabtoy.DeserializeHandler<SceneDefine> SceneDefineDeserializeHandler = Deserialize;

// @生成的代码(end)
	

	public tabtoy.Logger TableLogger = new tabtoy.Logger();

	// 原始数据列表
	public System.Collections.Generic.List<SceneDefine> Scene = new System.Collections.Generic.List<SceneDefine>();

	
	// [ID]的索引实现
	private System.Collections.Generic.Dictionary< int ,SceneDefine > _SceneByID = new System.Collections.Generic.Dictionary< int ,SceneDefine >();
	
	// 获取索引数据
	public SceneDefine GetSceneByID( int ID, SceneDefine def = null )
	{
		 SceneDefine ret;
		 if ( _SceneByID.TryGetValue(ID, out ret) )
		 {
		 	return ret;
		 }

		// With no fallback, a missing ID is logged and null is returned; with a fallback, that
		// value is returned without a log.
		if (def == null)
		{
			TableLogger.ErrorLine( "GetSceneByID failed, ID: {0}", ID );
		}
		 return def;
	}

		
}
}
