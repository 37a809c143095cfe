/*
 * Declares the managed side of a native interop boundary with two kinds of types. Most are opaque
 * value blocks: each fixes its byte size through StructLayout and holds one private field that no
 * member reads, so managed code can hold, pass and copy such a block but has no member to look
 * inside it. The rest are plain data records for keyword search, match spans and devices, and
 * callback interfaces whose methods take those records or status codes. No method here has a body,
 * and nothing holds shared state or requires a call order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Reserves 24 bytes as one value. The long field covers only the first 8 bytes and the Size
/// setting pads the rest, so the struct's size comes entirely from that attribute. The nested
/// unions below are type declarations, not fields, so they add no bytes to this struct.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct tagPROPVARIANT
{
    private long data;
    /// <summary>
    /// Each of the five unions follows one pattern: 24 bytes with a long at offset 0, a nested
    /// 24-byte block, and inside that a 16-byte cell. Because the cell is only declared, a
    /// ValueBlock value stays 24 bytes and does not grow to 40.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct ValueUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct ValueBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct ValueCell
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct ByRefUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct ByRefBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct ByRefCell
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct StringUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct StringBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct StringCell
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct StreamUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct StreamBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct StreamCell
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VectorUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct VectorBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct VectorCell
            {
                [FieldOffset(0)]
                private long data;
            }
        }
    }
}


/// <summary>
/// The int field gives this 16-byte block 4-byte alignment, while the long-based blocks in this
/// document align to 8. This matters when a block is embedded in another sequential struct.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct tagRECT
{
    private int data;
}


[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
[NativeCppClass]
internal struct tagSAFEARRAY
{
    private long data;
}


/// <summary>
/// The two text-metric blocks differ in size, 56 bytes against 60. They are not interchangeable
/// even though each holds a single int field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
[UnsafeValueType]
[NativeCppClass]
internal struct tagTEXTMETRICA
{
    private int data;
}


[StructLayout(LayoutKind.Sequential, Size = 60)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagTEXTMETRICW
{
    private int data;
}


/// <summary>
/// Has the same 24-byte outer size as tagPROPVARIANT but a deeper nest, where each 16-byte cell
/// declares a 16-byte leaf. As before, nested declarations add nothing to the size of any enclosing
/// type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct tagVARIANT
{
    private long data;
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct DataUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct DataBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct DataCell
            {
                [FieldOffset(0)]
                private long data;


                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct DataLeaf
                {
                    private long data;
                }
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct ArrayUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct ArrayBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct ArrayCell
            {
                [FieldOffset(0)]
                private long data;


                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct ArrayLeaf
                {
                    private long data;
                }
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct RecordUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct RecordBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct RecordCell
            {
                [FieldOffset(0)]
                private long data;


                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct RecordLeaf
                {
                    private long data;
                }
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct DecimalUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct DecimalBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct DecimalCell
            {
                [FieldOffset(0)]
                private long data;


                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct DecimalLeaf
                {
                    private long data;
                }
            }
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct PointerUnion
    {
        [FieldOffset(0)]
        private long data;


        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct PointerBlock
        {
            private long data;


            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct PointerCell
            {
                [FieldOffset(0)]
                private long data;


                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [NativeCppClass]
                internal struct PointerLeaf
                {
                    private long data;
                }
            }
        }
    }
}


/// <summary>
/// A 52-byte block on 4-byte alignment; 52 is a multiple of 4 but not of 8, which fits its int
/// field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagVS_FIXEDFILEINFO
{
    private int data;
}


/// <summary>
/// A 16-byte block built on a long, so it aligns to 8 like the other long-based blocks.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct timespec
{
    private long data;
}


/// <summary>
/// A 36-byte block built on an int field, so it aligns to 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct tm
{
    private int data;
}


[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
[UnsafeValueType]
internal struct type_info
{
    private long data;
}


namespace MidaNor
{
    /// <summary>
    /// A span made of two unsigned 64-bit positions; default(MatchPoint) has both positions at 0.
    /// </summary>
    public struct MatchPoint
    {
        public ulong start_point;
        public ulong end_point;
    }

    /// <summary>
    /// Its query_id and file_id have the same types as those in MatchPointsSearchRes, so a result's
    /// pair can be compared directly with the request's pair.
    /// </summary>
    public struct MatchPointsSearchParam
    {
        public long query_id;
        public ulong file_id;
        /// <summary>
        /// A reference field, so a default instance holds null here and not a string.
        /// </summary>
        public string key_word;
        public ulong file_type;
    };

    public struct MatchPointsSearchRes
    {
        public long query_id;
        public ulong file_id;
        /// <summary>
        /// Copying this struct copies only the list reference, so two copies share one list and
        /// both see any change to it. A default instance holds null.
        /// </summary>
        public List<MatchPoint> match_points;
    };

    /// <summary>
    /// Backed by int, while search_target in SearchParam and in SearchRes is uint, so each
    /// direction needs a cast. For example, (uint)SearchTarget.kTypeMatch gives 2 and
    /// (SearchTarget)2u gives kTypeMatch.
    /// </summary>
    public enum SearchTarget
    {
        kImageSearch = 0,           // 图片搜索
        kWholeMatch = 1,            // 统一检索，类似everything, 返回全部匹配统计和搜索结果
        kTypeMatch = 2,             // 类型匹配，TA模型默认的首页搜索
    }

    public struct SearchParam
    {
        public uint search_target;            // 搜索对象
        public long query_id;              // 查询搜索ID，分配后回填response
        public string key_word;            // 搜索关键词
        public ulong file_type;        // 文件类型过滤
        public ulong drive_type;       // 磁盘类型过滤
        public ulong current_page;     // 当前搜索页码
        public ulong page_size;        // 每页检索结果数量
        public string extra_data;          // 透传extra_data
        /// <summary>
        /// Uses the same string type as DeviceInfo.device_id and the device_id arguments of the
        /// distributed-search callbacks, so an id taken from a callback can be set here unchanged.
        /// </summary>
        public string device_id; //分布式搜索的设备端id
    };

    /// <summary>
    /// Mixes value fields with strings and a list. Copying a SearchFile duplicates the numbers but
    /// shares the match_points list with the original.
    /// </summary>
    public struct SearchFile
    {  //File元数据
        public ulong file_id;         // 版本文件的ID
        public string file_path;           // 文件的本地路径
        public string file_name_with_highlight; // 文件名称带高亮
        public string file_content_with_highlight; //文件内容高亮
        public ulong file_size;       // 文件大小
        public ulong file_type;       // 文件类型
        public ulong drive_type;      // 磁盘类型
        public string content;             // 内容预览，搜索关键词的高亮内容等
        public string extra_data;          // 业务方透传的EXTRA字段
        /// <summary>
        /// Held as a string, so comparing two time stamps is text comparison unless they are parsed
        /// first.
        /// </summary>
        public string time_stamp;          //文件修改时的地球时间戳
        public uint match_with;  // 与搜索文本的匹配特征
        /// <summary>
        /// A single ulong, while each match_points entry has a start and an end. This struct does
        /// not tie the two together.
        /// </summary>
        public ulong best_match_point; //文件最佳匹配点
        public List<MatchPoint> match_points; // 匹配到的起始点和结束点的集合
    };

    /// <summary>
    /// Groups SearchFile records under one file_type of the same ulong type as
    /// SearchFile.file_type. Nothing here requires each file's own file_type to equal the
    /// cluster's.
    /// </summary>
    public struct SearchFileCluster
    {
        public ulong file_type;
        public List<SearchFile> files;
    };

    public struct SearchRes
    {
        public ulong status;			// 当前会话的搜索状态，渐进过程搜索河油多个状态
        public uint search_target;   //检索目标
        public long query_id;        // 置系统分配的搜索ID
        public string extra_data;     // 透传请求中的extra_data
        /// <summary>
        /// The -1 mentioned in the existing comment cannot be stored as a negative in this ulong;
        /// it arrives as ulong.MaxValue, 18446744073709551615, so compare against that value.
        /// </summary>
        public ulong total_count;         // 搜索命中的文件总数量，为-1时，表示非定量搜索
        public ulong current_page;        // 当前请求的文件码
        public ulong page_size;           // 单页请求的结果数量
        public bool search_end;       // 该轮检索是否已全部检索完成
        /// <summary>
        /// A struct, so this field can never be null. A missing best match can only show through
        /// its field values; for example, a default SearchFile has zero numbers and null strings
        /// and list.
        /// </summary>
        public SearchFile best_match_file;       //位置统一检索的最佳匹配，如果有返回
        /// <summary>
        /// Both result lists are null in a default SearchRes. Code that reads them must check for
        /// null as well as for an empty list.
        /// </summary>
        public List<SearchFileCluster> type_match_files; //当前跨模组统一的检索返回类型匹配集合
        public List<SearchFile> type_files; //当前首页检索时的返回结果集合
    };

    /// <summary>
    /// Only the value 1 is named. default(SearchServiceStatus) is the unnamed 0, and any other int
    /// can still be cast to this type and passed to OnServiceStatus.
    /// </summary>
    public enum SearchServiceStatus
    {
        kModelInitFailed = 1,
    }
    ///----------------------------------------------
    /// 自动升级
    ///----------------------------------------------

    public interface UpdateUICLRWrapper
    {
        /// <summary>
        /// MarshalAs U1 makes can_skip cross a native boundary as a single byte instead of the
        /// default four-byte form. The other bool parameters in these interfaces are declared the
        /// same way.
        /// </summary>
        void OnAutoInstallUpdate(int id, string version, string change_logs, [MarshalAs(UnmanagedType.U1)] bool can_skip);//静默更新  
        void OnManualCheckUpdate(int id, string version, string change_logs, [MarshalAs(UnmanagedType.U1)] bool can_skip);//当检测到有更新时回调，安装包还未下载  
        void OnManualCheckTimeout(int id);//手动检测更新时，网络访问超时返回  
        void OnManualRequestPackege(int id, [MarshalAs(UnmanagedType.U1)] bool result);//安装包下载结果，可以弹窗通知UI  
        void OnInstallResult(int id);//ota通知客户端升级  

    }

    /// <summary>
    /// An 8-byte opaque block with no member to read. No code here links it to the interface above.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct UpdateShareUI
    {
        private long data;
    }
}

namespace SolleRa.CommonSpace
{
    /// <summary>
    /// The managed device record passed to OnDevicesList; ixvelin.DeviceInfo is a separate
    /// 112-byte native layout with the same name, so qualify the namespace when both are in scope.
    /// </summary>
    public struct DeviceInfo
    {
        public string device_id;
        public string device_name;
        public string drive_letter;
        public uint device_type;
        /// <summary>
        /// Has the same uint type as the state argument of OnDeviceConnectStatus, so a connection
        /// notice can be stored into a DeviceInfo without conversion.
        /// </summary>
        public uint state;
    }

    /// <summary>
    /// Callbacks for device and distributed-search events. OnDevicesList delivers the whole device
    /// list at once, and that list may be empty.
    /// </summary>
    public interface IDistSearchWrapperUI
    {
        //设备列表到达
        void OnDevicesList(List<DeviceInfo> devices_list);
        //搜索通知回调 返回http搜索请求的返回代码和该次搜索请求的客户端生成的ID
        void OnSearchStatus(
            string device_id,
            long err_code,                    // 搜索错误的话，返回错误码
            long client_search_id);	         // 客户端的搜索ID

        /// <summary>
        /// id is a long, like client_search_id in OnSearchStatus, and state has the same uint type
        /// as DeviceInfo.state.
        /// </summary>
        void OnDeviceConnectStatus(string device_id, uint state, long id);//设备连接状态通知UI
    }

    //接口
    public interface IServiceCheckerWrapperUI
    {
        void OnAIServiceStateChange([MarshalAs(UnmanagedType.U1)] bool service_status);
    }

    /// <summary>
    /// Only 1 is named, so the zero default of a ServiceTypeWrapper field matches no member.
    /// </summary>
    public enum ServiceTypeWrapper
    {
        kMiService = 1,        // 帐号连接状态
    };

    /// <summary>
    /// An 8-byte opaque block with no member beyond its private long; ServiceCheckerUI below has
    /// the identical layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct DistSearchUI
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ServiceCheckerUI
    {
        private long data;
    }
}

namespace MidaNor
{
    /// <summary>
    /// This second MidaNor block merges with the first, so SearchRes and the other records above
    /// are in scope without qualification. Each callback receives its struct by value, so the
    /// implementer gets its own copy of the numbers while any list inside refers to the sender's
    /// list object.
    /// </summary>
    public interface SearchUICLRWrapper
    {
        void OnSearchResponse(SearchRes res); // 返回的检索结果，返回检索状态和文件搜索结果列表
        void OnServiceStatus(SearchServiceStatus status); // 全局引擎状态回调，如初始化完成、初始化失败、
        void OnAiIndexFilesCount(int count); // 搜索索引文件数，业务设置显示，切换引擎需重新查询该参数
        void OnMatchPointsResult(MatchPointsSearchRes res);
    }

    /// <summary>
    /// An 8-byte opaque block, identical in layout to UpdateShareUI, but a separate type that
    /// cannot be assigned to or from it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct SearchUI
    {
        private long data;
    }

}

namespace distsearch
{
    /// <summary>
    /// An 8-byte opaque block, the only type in its namespace.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IDistfileSearchUI
    {
        private long data;
    }
}


namespace event_track
{
    /// <summary>
    /// Public while every other opaque block in this document is internal. Other assemblies can
    /// name and pass this 72-byte value, but its private field gives them no access to the
    /// contents.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    [NativeCppClass]
    public struct TrackEventProperties
    {
        private long data;
    }
}

namespace ATL
{
    /// <summary>
    /// The smallest block in this document: 2 bytes around a short, so it aligns to 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 2)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct ATLSTRINGRESOURCEIMAGE
    {
        private short data;
    }


    /// <summary>
    /// A 96-byte block built on a long, so it aligns to 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    [NativeCppClass]
    internal struct CAtlBaseModule
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct CAtlException
    {
        private int data;
    }

    /// <summary>
    /// CComAutoCriticalSection and CComCriticalSection are both 40 bytes, and
    /// CComSafeDeleteCriticalSection is 48. Equal size does not make them assignable to one
    /// another.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct CComAutoCriticalSection
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct CComBSTR
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct CComCriticalSection
    {
        private long data;
    }

    /// <summary>
    /// ThreadStateCache through ErrorInfoHandle are each 8 bytes holding one long and nothing else.
    /// They differ only in name, yet the type system keeps them apart, so one cannot be passed
    /// where another is expected.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ThreadStateCache
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ModuleHandleCache
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LockFreeCounter
    {

        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct StringBufferHandle
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ObjectReferenceCache
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct PendingOperation
    {

        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ErrorInfoHandle
    {

        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [NativeCppClass]
    internal struct CComSafeDeleteCriticalSection
    {
        private long data;
    }


    /// <summary>
    /// A 24-byte block, the same size as tagVARIANT but a separate type with no nesting.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct CComVariant
    {
        private long data;
    }


    /// <summary>
    /// From here through ShiftCount, each block is 4 bytes around one int. These are distinct types
    /// with identical layout and 4-byte alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct CTraceCategory
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ResultCode
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct StatusFlags
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct BufferOffset
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct RetryCount
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ThreadPriority
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LoopIndex
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ByteLength
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct CharCount
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct HashSeed
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct AccessMask
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ProcessFlags
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ChunkSize
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct WindowId
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct SlotIndex
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ReadCursor
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct WriteCursor
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LockCount
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ExitCode
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct TimeoutMs
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ReferenceTally
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct SequenceNumber
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct GenerationId
    {
        private int data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct ShiftCount
    {
        private int data;
    }


    /// <summary>
    /// Explicit layout with the field at offset 0 yields the same 8-byte layout that the sequential
    /// blocks around it get.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    [NativeCppClass]
    internal struct ClassesAllowedInStream
    {
        [FieldOffset(0)]
        private long data;
    }


    /// <summary>
    /// ModuleCache and HeapCache repeat the 8-byte single-long pattern of the blocks above.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ModuleCache
    {

        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct HeapCache
    {

        private long data;
    }


    namespace _ATL_SAFE_ALLOCA_IMPL
    {

        /// <summary>
        /// Its full name is ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocHeader. The 16-byte node declared
        /// inside it is a separate type, so the header itself stays 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct SafeAllocHeader
        {
            private long data;

            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [UnsafeValueType]
            [NativeCppClass]
            internal struct CAtlSafeAllocBufferNode
            {
                private long data;
            }
        }
    }

}

namespace FileUtils
{
    /// <summary>
    /// EnumFolderInfo is 40 bytes, and EnumInfo and EnumFileInfo are each 32. Of these three,
    /// EnumInfo is the only one without UnsafeValueType, so it alone gets no stack overrun
    /// checking.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct EnumFolderInfo
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct EnumInfo
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct EnumFileInfo
    {
        private long data;
    }
}

namespace ixvelin
{
    /// <summary>
    /// These five blocks carry interface-style names but are structs with no methods, so managed
    /// code cannot call anything through them. Each is only 8 opaque bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ISearchBusiness
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ISearchUI
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IServiceCheckerBusiness
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IDistSearchBusiness
    {
        private long data;
    }


    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IDistSearchUI
    {
        private long data;
    }

    /// <summary>
    /// Native-side device record, 112 bytes, unrelated in layout to the managed
    /// SolleRa.CommonSpace.DeviceInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 112)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct DeviceInfo
    {
        /// <summary>
        /// The long field gives this 112-byte block 8-byte alignment.
        /// </summary>
        private long data;
    }

}

namespace b
{
    /// <summary>
    /// An 8-byte opaque block, the only type in its namespace.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
        private long data;
    }
}
