/*
 * Holds the model table read from exported spreadsheet data and looks up rows by numeric ID. The
 * outer Deserialize collects each ModelDefine record, filling ID, Name, Param, Step and AddSpeed
 * from tagged fields. It then indexes the finished list by ID for GetModelByID.
 */
namespace Zalvora.XlsxReader
{
public class TDModel
{
	
	// @生成的代码(begin)
// 实现表格读取接口
public static void Deserialize( TDModel ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0xa0000:	
						
				{
                    // Records are appended in stream order, so Model keeps the table's row order.
                    ins.Model.Add( reader.ReadStruct<ModelDefine>(ModelDefineDeserializeHandler) );
				}
				break;

             
        }
    }


	for( int i = 0 ; i < ins.Model.Count; i++ )
	{
	   var recordData = ins.Model[i];
	   // Two rows that share an ID make Add throw, so IDs must be unique in the sheet.
	   ins._ModelByID.Add(recordData.ID, recordData);
	}

}	

public static void Deserialize( ModelDefine ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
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
					
                    ins.Param = reader.ReadInt32();
                    break;
                
				case 0x10003:
					
                    ins.Step = reader.ReadInt32();
                    break;
                
				case 0x10004:
					
                    ins.AddSpeed = reader.ReadInt32();
                    break;
                


             
        }
    }


}





// 表格反序列化實現
private static tabtoy.DeserializeHandler<TDModel> TDModelDeserializeHandler = Deserialize;
private static tabtoy.DeserializeHandler<ModelDefine> ModelDefineDeserializeHandler = Deserialize;

// @生成的代码(end)
	

	public tabtoy.Logger TableLogger = new tabtoy.Logger();

	// 原始数据列表
	public System.Collections.Generic.List<ModelDefine> Model = new System.Collections.Generic.List<ModelDefine>();

	
	// [ID]的索引实现
	private System.Collections.Generic.Dictionary< int ,ModelDefine > _ModelByID = new System.Collections.Generic.Dictionary< int ,ModelDefine >();
	
	// 获取索引数据
	public ModelDefine GetModelByID( int ID, ModelDefine def = null )
	{
		 ModelDefine ret;
		 if ( _ModelByID.TryGetValue(ID, out ret) )
		 {
		 	return ret;
		 }

		// A non-null def both supplies the fallback and suppresses the error log. With def null, a
		// missing ID is logged and null is returned.
		if (def == null)
		{
			TableLogger.ErrorLine( "GetModelByID failed, ID: {0}", ID );
		}
		 return def;
	}

		
}
}
