/*
 * Holds the character table read from exported spreadsheet data and finds rows by ID. Each
 * RoleDefine record takes ID, Name, CostCount and PrefabName from tagged fields. The finished list
 * is indexed by ID for GetRoleByID, which falls back to the caller's default or to null.
 */
namespace Zalvora.XlsxReader
{
public class TDRole
{
	
	// @生成的代码(begin)
// 实现表格读取接口
public static void Deserialize( TDRole ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    while( -1 != (tag = reader.ReadTag()))
    {
        switch( tag )
        {
				case 0xa0000:	
						
				{
                    // Each record is read by the RoleDefine overload below and then appended.
                    ins.Role.Add( reader.ReadStruct<RoleDefine>(RoleDefineDeserializeHandler) );
				}
				break;

             
        }
    }


	for( int i = 0 ; i < ins.Role.Count; i++ )
	{
	   var recordData = ins.Role[i];
	   // IDs must be unique, because a repeated ID makes Add throw.
	   ins._RoleByID.Add(recordData.ID, recordData);
	}

}	

public static void Deserialize( RoleDefine ins , tabtoy.DataReader reader )
{
    
    int tag = -1;
    // The loop ends when ReadTag returns -1; a field missing from a record keeps the value
    // RoleDefine starts with.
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
					
                    ins.CostCount = reader.ReadInt32();
                    break;
                
				case 0x60003:	
					
                    ins.PrefabName = reader.ReadString();
                    break;
                
				case 0x60002:	
					
                    reader.ReadString();
                    break;

 
             
        }
    }


}





// 表格反序列化實現
private static tabtoy.DeserializeHandler<TDRole> TDRoleDeserializeHandler = Deserialize;
private static tabtoy.DeserializeHandler<RoleDefine> RoleDefineDeserializeHandler = Deserialize;

// @生成的代码(end)
	

	public tabtoy.Logger TableLogger = new tabtoy.Logger();

	// 原始数据列表
	public System.Collections.Generic.List<RoleDefine> Role = new System.Collections.Generic.List<RoleDefine>();

	
	// [ID]的索引实现
	private System.Collections.Generic.Dictionary< int ,RoleDefine > _RoleByID = new System.Collections.Generic.Dictionary< int ,RoleDefine >();
	
	// 获取索引数据
	public RoleDefine GetRoleByID( int ID, RoleDefine def = null )
	{
		 RoleDefine ret;
		 if ( _RoleByID.TryGetValue(ID, out ret) )
		 {
		 	return ret;
		 }

		// Logging happens only without a fallback, so a non-null def makes a failed lookup silent.
		if (def == null)
		{
			TableLogger.ErrorLine( "GetRoleByID failed, ID: {0}", ID );
		}
		 return def;
	}

		
}
}
