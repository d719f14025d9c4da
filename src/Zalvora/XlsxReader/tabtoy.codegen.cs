/*
 * Holds the Text table rows read from a tagged binary stream, plus a lookup by Key built from
 * them. Deserialize(TDTest) reads the rows and passes each one to Deserialize(TextDefine) through
 * a static handler. It fills _TextByKey only after the stream ends, so GetTextByKey finds nothing
 * until that has run. LanguageDefine, ModelDefine, RebornDefine, RoleDefine and SceneDefine are
 * plain row types.
 */
using System.Collections.Generic;	
using System;
using tabtoy;

namespace Zalvora.XlsxReader
{	
	public  class TDTest
	{
		[NonSerialized]
		public tabtoy.Logger TableLogger = new tabtoy.Logger();

		public List<TextDefine> Text = new List<TextDefine>();

		/// <summary>
		/// Text keeps the rows in stream order, and this map gives direct access to them by Key.
		/// </summary>
		private Dictionary<string,TextDefine> _TextByKey = new Dictionary<string,TextDefine>();

		/// 通过Key获得Text表的行, 并管理一组以Key为索引的Dictionary结构
		public TextDefine GetTextByKey( string Key, TextDefine def = null )
		{
			TextDefine ret; if(_TextByKey.TryGetValue(Key, out ret))
			{
				return ret;
			}
			
			// A missing key is logged only when the caller gave no fallback, so passing def marks
			// the miss as expected; either way def is returned, which may be null.
			if( def == null )
			{
				this.TableLogger.ErrorLine("GetTextByKey failed, Key: {0}", Key );
			}
			
			return def;
		}
		
		private static DeserializeHandler<TDTest> TDTestDeserializeHandler = Deserialize;

		private static DeserializeHandler<TextDefine> TextDefineDeserializeHandler = Deserialize;



		/// 反射结构体: TDTest
		public static void Deserialize(TDTest ins, DataReader reader)
		{
			int tag = -1;

			// ReadTag returning -1 ends the stream, and each matching tag appends one more row.
			while((tag = reader.ReadTag()) != -1)
			{
				switch(tag)
				{
					// Text
					case 0xa0000:
						ins.Text.Add(reader.ReadStruct<TextDefine>( TextDefineDeserializeHandler ));
						break;
				}
			}


			// 构建 Text Key索引
			for(int i = 0; i < ins.Text.Count;i++)
			{
				var element = ins.Text[i];

				// Dictionary.Add throws on a repeated Key, so two rows with the same Key stop the
				// load here.
				ins._TextByKey.Add(element.Key, element);
			}
		}

		/// 反射结构体: TextDefine
		public static void Deserialize(TextDefine ins, DataReader reader)
		{
			int tag = -1;

			while((tag = reader.ReadTag()) != -1)
			{
				switch(tag)
				{
					// Key
					case 0x60000:
						ins.Key = reader.ReadString();
						break;
					// WordSoundName
					case 0x60001:
						ins.WordSoundName = reader.ReadString();
						break;
					// WordRootSoundName
					case 0x60002:
						ins.WordRootSoundName = reader.ReadString();
						break;
					// WordBeforeInteractSoundQueue
					case 0x60003:
						// Each occurrence of this tag appends one entry, so the queue keeps the
						// order in which the strings were written.
						ins.WordBeforeInteractSoundQueue.Add(reader.ReadString());
						break;
				}
			}
		}
	}

	/// Key&Desc
	public  class LanguageDefine
	{
		public string Key= string.Empty;

		// 中文内容
		public string CN= string.Empty;

		// 英文内容
		public string EN= string.Empty;
	}

	/// Type
	public  class ModelDefine
	{
		public int ID;

		public string Name= string.Empty;

		public int Param;

		public int Step;

		public int AddSpeed;
	}

	/// Type
	public  class RebornDefine
	{
		public int ID;

		public int StartStep;

		public int BaseStarCount;

		public int Step;

		public int AddStarCount;
	}

	/// Type
	public  class RoleDefine
	{
		public int ID;

		public string Name= string.Empty;

		public string PrefabName= string.Empty;

		public int CostCount;
	}

	/// Type
	public  class SceneDefine
	{
		public int ID;

		public string Name= string.Empty;

		public int ItemCount;
	}

	/// Text表元素
	public  class TextDefine
	{
		public string Key= string.Empty;

		// WordSoundName
		public string WordSoundName= string.Empty;

		// WordRootSoundName
		public string WordRootSoundName= string.Empty;

		// WordBeforeInteractSoundQueue
		public List<string> WordBeforeInteractSoundQueue = new List<string>();
	}
}
