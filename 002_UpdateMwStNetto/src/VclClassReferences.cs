/*
 * Gives each listed class a nested factory object that stands for the class the way a Delphi class
 * reference does, so code can hold a class as a value and create its objects through a virtual
 * CreateInstance. Each factory's instance constructor records the TypeHandle of its class. A
 * factory whose class derives from another class with a factory also links FClassParent to that
 * parent's factory, so the factories form a chain that follows the inheritance tree. A static
 * constructor makes the single Instance and then forces the described class's own static
 * constructor to run.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Represents the Delphi class TDockTree.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Controls")]
    public partial class TDockTree : System.IDisposable, IDockManager {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TDockTree.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class DockTreeFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Records which class this factory stands for in FInstanceTypeHandle, a field that is
            /// not declared in this part of the class. No FClassParent is set here, unlike the
            /// factories further down that derive from another class's factory.
            /// </summary>
            public DockTreeFactory() {
                FInstanceTypeHandle = typeof(TDockTree).TypeHandle;
            }
            
            /// <summary>
            /// A C# static constructor runs at most once, before the factory type is first used, so
            /// Instance is created exactly once no matter how many callers reach it.
            /// </summary>
            static DockTreeFactory() {
                // Instance is assigned before the next line starts the class's static constructor,
                // so any code in that constructor that reads this Instance finds it already set.
                Instance = new TDockTree.DockTreeFactory();
                // RunClassConstructor runs TDockTree's static constructor if it has not run yet
                // and does nothing if it has, so touching the factory also initialises the class
                // it describes.
                RuntimeHelpers.RunClassConstructor(typeof(TDockTree).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Passes the dock site straight to the TDockTree constructor. The result is typed
            /// object, so callers must cast it back to TDockTree.
            /// </summary>
            public virtual object CreateInstance(TWinControl DockSite) {
                // Uses a direct constructor call because TDockTree is not abstract, unlike
                // TResData below, which needs reflection.
                object result = new Borland.Vcl.TDockTree(DockSite);
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the internal class ObjectHolder.
    /// </summary>
    internal partial class ObjectHolder : System.IDisposable {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of ObjectHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class ObjectHolderFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// ObjectHolder is internal and carries no TUnitNameAttribute, and its factory is
            /// protected internal, so it can only be reached from inside this assembly or from
            /// derived types.
            /// </summary>
            public ObjectHolderFactory() {
                FInstanceTypeHandle = typeof(ObjectHolder).TypeHandle;
            }
            
            /// <summary>
            /// Same pattern as the other static constructors: fill Instance first, then run
            /// ObjectHolder's class constructor.
            /// </summary>
            static ObjectHolderFactory() {
                Instance = new ObjectHolder.ObjectHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(ObjectHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Parameterless, so ObjectHolder must have a parameterless constructor that is
            /// reachable from this nested type.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new ObjectHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
}

namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Represents the Delphi class TResData.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public abstract partial class TResData : System.IDisposable {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TResData.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class ResDataFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// This factory heads a chain. FontDataFactory and PaletteColoredDataFactory link to it
            /// directly, and PenDataFactory and BrushDataFactory link to it through
            /// PaletteColoredDataFactory. It sets no FClassParent itself.
            /// </summary>
            public ResDataFactory() {
                FInstanceTypeHandle = typeof(TResData).TypeHandle;
            }
            
            /// <summary>
            /// The derived factories' constructors read this Instance, so they depend on this
            /// static constructor having filled it.
            /// </summary>
            static ResDataFactory() {
                Instance = new TResData.ResDataFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TResData).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// TResData is abstract, and C# forbids new on an abstract class. The object is
            /// therefore requested through Activator with nonPublic set to true, which also accepts
            /// a non-public parameterless constructor. Derived factories override this method with
            /// a direct new.
            /// </summary>
            public virtual object CreateInstance() {
                object result = Activator.CreateInstance(typeof(Borland.Vcl.TResData), true);
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TFontData.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TFontData : TResData {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TFontData.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class FontDataFactory : TResData.ResDataFactory {
            
            #region Constructors
            /// <summary>
            /// The base ResDataFactory constructor runs before this body and sets
            /// FInstanceTypeHandle to TResData's handle. This line then overwrites it with
            /// TFontData's, so the last write wins and the factory ends up describing its own
            /// class.
            /// </summary>
            public FontDataFactory() {
                FInstanceTypeHandle = typeof(TFontData).TypeHandle;
                // Links to the parent class's single factory object. Walking FClassParent from
                // FontDataFactory.Instance reaches ResDataFactory.Instance, just as TFontData
                // derives from TResData.
                FClassParent = TResData.ResDataFactory.Instance;
            }
            
            /// <summary>
            /// Constructing the FontDataFactory here runs the instance constructor above, which
            /// reads TResData.ResDataFactory.Instance, so the parent factory is used from inside
            /// this static constructor.
            /// </summary>
            static FontDataFactory() {
                Instance = new TFontData.FontDataFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TFontData).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Because CreateInstance is virtual, a caller holding FontDataFactory.Instance through
            /// a ResDataFactory reference still gets a TFontData from this override rather than the
            /// reflection path of the base.
            /// </summary>
            public override object CreateInstance() {
                object result = new TFontData();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the internal class DataHolder.
    /// </summary>
    internal partial class DataHolder {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of DataHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class DataHolderFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// DataHolder does not implement IDisposable in this part, unlike ObjectHolder, but its
            /// factory follows the same shape with no parent link.
            /// </summary>
            public DataHolderFactory() {
                FInstanceTypeHandle = typeof(DataHolder).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs DataHolder's class constructor.
            /// </summary>
            static DataHolderFactory() {
                Instance = new DataHolder.DataHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(DataHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Returns a new DataHolder typed as object.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new DataHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
}

namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Represents the Delphi class TPenData.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TPenData : TPaletteColoredData {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TPenData.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class PenDataFactory : TPaletteColoredData.PaletteColoredDataFactory {
            
            #region Constructors
            /// <summary>
            /// Worked trace for a three-level chain: new PenDataFactory() runs the ResDataFactory
            /// constructor, then the PaletteColoredDataFactory constructor, then this one.
            /// FInstanceTypeHandle is written three times and ends as TPenData's handle.
            /// </summary>
            public PenDataFactory() {
                FInstanceTypeHandle = typeof(TPenData).TypeHandle;
                // FClassParent is first set to ResDataFactory.Instance by the
                // PaletteColoredDataFactory constructor and is replaced here with
                // PaletteColoredDataFactory.Instance. The chain therefore runs PenDataFactory,
                // PaletteColoredDataFactory, ResDataFactory. TPaletteColoredData is declared
                // further down, and declaration order in the file has no effect in C#.
                FClassParent = TPaletteColoredData.PaletteColoredDataFactory.Instance;
            }
            
            /// <summary>
            /// Reading TPaletteColoredData.PaletteColoredDataFactory.Instance inside the
            /// constructor call makes this static constructor depend on that factory's Instance
            /// being filled.
            /// </summary>
            static PenDataFactory() {
                Instance = new TPenData.PenDataFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TPenData).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Overrides the reflection-based CreateInstance inherited from
            /// PaletteColoredDataFactory with a direct constructor call, because TPenData is not
            /// abstract.
            /// </summary>
            public override object CreateInstance() {
                object result = new TPenData();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TPaletteColoredData.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public abstract partial class TPaletteColoredData : TResData {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TPaletteColoredData.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class PaletteColoredDataFactory : TResData.ResDataFactory {
            
            #region Constructors
            /// <summary>
            /// Middle link of the chain. The ResDataFactory constructor has already set
            /// FInstanceTypeHandle to TResData's handle, and this body replaces it with
            /// TPaletteColoredData's.
            /// </summary>
            public PaletteColoredDataFactory() {
                FInstanceTypeHandle = typeof(TPaletteColoredData).TypeHandle;
                // Points to the root factory; PenDataFactory and BrushDataFactory later overwrite
                // this field in their own objects with this factory's Instance.
                FClassParent = TResData.ResDataFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TPaletteColoredData's class constructor.
            /// </summary>
            static PaletteColoredDataFactory() {
                Instance = new TPaletteColoredData.PaletteColoredDataFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TPaletteColoredData).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// TPaletteColoredData is abstract like TResData, so this override still goes through
            /// Activator with nonPublic true instead of new. The override exists so the described
            /// type is TPaletteColoredData rather than TResData.
            /// </summary>
            public override object CreateInstance() {
                object result = Activator.CreateInstance(typeof(TPaletteColoredData), true);
                return result;
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Represents the Delphi class TBrushData.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TBrushData : TPaletteColoredData {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TBrushData.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class BrushDataFactory : TPaletteColoredData.PaletteColoredDataFactory {
            
            #region Constructors
            /// <summary>
            /// Mirrors PenDataFactory: three constructor bodies run, and the type handle ends as
            /// TBrushData's.
            /// </summary>
            public BrushDataFactory() {
                FInstanceTypeHandle = typeof(TBrushData).TypeHandle;
                // Same parent as PenDataFactory, so TPenData and TBrushData share one parent
                // factory object.
                FClassParent = TPaletteColoredData.PaletteColoredDataFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TBrushData's class constructor.
            /// </summary>
            static BrushDataFactory() {
                Instance = new TBrushData.BrushDataFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TBrushData).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Direct construction, since TBrushData is concrete.
            /// </summary>
            public override object CreateInstance() {
                object result = new TBrushData();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TBitmapImage.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TBitmapImage : TSharedImage {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TBitmapImage.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class BitmapImageFactory : TSharedImage.SharedImageFactory {
            
            #region Constructors
            /// <summary>
            /// The SharedImageFactory constructor runs first and sets TSharedImage's handle; this
            /// body replaces it with TBitmapImage's.
            /// </summary>
            public BitmapImageFactory() {
                FInstanceTypeHandle = typeof(TBitmapImage).TypeHandle;
                // TBitmapImage, TMetafileImage and TIconImage all link to the same
                // SharedImageFactory.Instance.
                FClassParent = TSharedImage.SharedImageFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TBitmapImage's class constructor.
            /// </summary>
            static BitmapImageFactory() {
                Instance = new TBitmapImage.BitmapImageFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TBitmapImage).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Overrides the reflection path of SharedImageFactory with a direct new.
            /// </summary>
            public override object CreateInstance() {
                object result = new TBitmapImage();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TSharedImage.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public abstract partial class TSharedImage : System.IDisposable {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TSharedImage.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class SharedImageFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Root of the image factories. It has no FClassParent, matching TSharedImage, which
            /// derives only from object and implements IDisposable.
            /// </summary>
            public SharedImageFactory() {
                FInstanceTypeHandle = typeof(TSharedImage).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs TSharedImage's class constructor.
            /// </summary>
            static SharedImageFactory() {
                Instance = new TSharedImage.SharedImageFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TSharedImage).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// TSharedImage is abstract, so creation goes through Activator with nonPublic true, as
            /// in ResDataFactory.
            /// </summary>
            public virtual object CreateInstance() {
                object result = Activator.CreateInstance(typeof(TSharedImage), true);
                return result;
            }
            #endregion
        }
        #endregion
    }
}

namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.Runtime.CompilerServices;

    
    /// <summary>
    /// Represents the internal class HandleHolder.
    /// </summary>
    internal partial class HandleHolder : TResHandleWrapper {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of HandleHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class HandleHolderFactory : TResHandleWrapper.ResHandleWrapperFactory {
            
            #region Constructors
            /// <summary>
            /// HandleHolder is internal but derives from the public TResHandleWrapper, so its
            /// protected internal factory extends the public ResHandleWrapperFactory. The handle
            /// recorded by the base constructor is replaced here with HandleHolder's.
            /// </summary>
            public HandleHolderFactory() {
                FInstanceTypeHandle = typeof(HandleHolder).TypeHandle;
                // Links to the wrapper's factory so the chain follows HandleHolder's base class.
                FClassParent = TResHandleWrapper.ResHandleWrapperFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs HandleHolder's class constructor.
            /// </summary>
            static HandleHolderFactory() {
                Instance = new HandleHolder.HandleHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(HandleHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Overrides the wrapper factory's CreateInstance, so a caller holding this factory as
            /// a ResHandleWrapperFactory gets a HandleHolder.
            /// </summary>
            public override object CreateInstance() {
                object result = new HandleHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TResHandleWrapper.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TResHandleWrapper : System.IDisposable {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TResHandleWrapper.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class ResHandleWrapperFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Root factory for TResHandleWrapper, with no parent link.
            /// </summary>
            public ResHandleWrapperFactory() {
                FInstanceTypeHandle = typeof(TResHandleWrapper).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs TResHandleWrapper's class constructor.
            /// </summary>
            static ResHandleWrapperFactory() {
                Instance = new TResHandleWrapper.ResHandleWrapperFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TResHandleWrapper).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// TResHandleWrapper is concrete, so unlike the other root factories in this file that
            /// use Activator, this one calls the constructor directly.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new TResHandleWrapper();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class EInvalidGraphic.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class EInvalidGraphic : System.Exception {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of EInvalidGraphic.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class InvalidGraphicFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// EInvalidGraphic derives from System.Exception, which has no factory here, so this
            /// factory derives from FactoryBase and sets no FClassParent.
            /// </summary>
            public InvalidGraphicFactory() {
                FInstanceTypeHandle = typeof(EInvalidGraphic).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs EInvalidGraphic's class constructor.
            /// </summary>
            static InvalidGraphicFactory() {
                Instance = new EInvalidGraphic.InvalidGraphicFactory();
                RuntimeHelpers.RunClassConstructor(typeof(EInvalidGraphic).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// The three overloads mirror the three usual exception constructors: none, message,
            /// and message plus inner exception. Each is passed straight through.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new EInvalidGraphic();
                return result;
            }
            
            /// <summary>
            /// The message is handed to the EInvalidGraphic constructor unchanged.
            /// </summary>
            public virtual object CreateInstance(string message) {
                object result = new EInvalidGraphic(message);
                return result;
            }
            
            /// <summary>
            /// Keeps the inner exception, so a caught cause can be wrapped when the exception is
            /// created through the factory.
            /// </summary>
            public virtual object CreateInstance(string message, System.Exception innerException) {
                object result = new EInvalidGraphic(message, innerException);
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class EInvalidGraphicOperation.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class EInvalidGraphicOperation : System.Exception {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of EInvalidGraphicOperation.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class InvalidGraphicOperationFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Same shape as InvalidGraphicFactory: a root factory for an exception class, with no
            /// parent link.
            /// </summary>
            public InvalidGraphicOperationFactory() {
                FInstanceTypeHandle = typeof(EInvalidGraphicOperation).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs EInvalidGraphicOperation's class constructor.
            /// </summary>
            static InvalidGraphicOperationFactory() {
                Instance = new EInvalidGraphicOperation.InvalidGraphicOperationFactory();
                RuntimeHelpers.RunClassConstructor(typeof(EInvalidGraphicOperation).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Parameterless overload; the created exception is returned as object and must be cast
            /// before it is thrown.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new EInvalidGraphicOperation();
                return result;
            }
            
            /// <summary>
            /// Passes the message through unchanged.
            /// </summary>
            public virtual object CreateInstance(string message) {
                object result = new EInvalidGraphicOperation(message);
                return result;
            }
            
            /// <summary>
            /// Passes both the message and the inner exception through.
            /// </summary>
            public virtual object CreateInstance(string message, System.Exception innerException) {
                object result = new EInvalidGraphicOperation(message, innerException);
                return result;
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Represents the Delphi class TMetafileImage.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TMetafileImage : TSharedImage {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TMetafileImage.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class MetafileImageFactory : TSharedImage.SharedImageFactory {
            
            #region Constructors
            /// <summary>
            /// Third image factory under SharedImageFactory; the type handle ends as
            /// TMetafileImage's.
            /// </summary>
            public MetafileImageFactory() {
                FInstanceTypeHandle = typeof(TMetafileImage).TypeHandle;
                // Shares the parent factory object with BitmapImageFactory and IconImageFactory.
                FClassParent = TSharedImage.SharedImageFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TMetafileImage's class constructor.
            /// </summary>
            static MetafileImageFactory() {
                Instance = new TMetafileImage.MetafileImageFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TMetafileImage).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Direct construction, since TMetafileImage is concrete.
            /// </summary>
            public override object CreateInstance() {
                object result = new TMetafileImage();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the internal class ListHolder.
    /// </summary>
    internal partial class ListHolder : TList, System.IDisposable {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of ListHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class ListHolderFactory : TList.ListFactory {
            
            #region Constructors
            /// <summary>
            /// ListHolder derives from TList, so its factory extends TList.ListFactory. The handle
            /// set by that constructor is replaced here with ListHolder's.
            /// </summary>
            public ListHolderFactory() {
                FInstanceTypeHandle = typeof(ListHolder).TypeHandle;
                // Links to TList's factory, so the chain leaves the classes listed here and
                // continues at TList.
                FClassParent = TList.ListFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs ListHolder's class constructor.
            /// </summary>
            static ListHolderFactory() {
                Instance = new ListHolder.ListHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(ListHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Overrides TList.ListFactory's parameterless CreateInstance, so code creating through
            /// a ListFactory reference gets a ListHolder.
            /// </summary>
            public override object CreateInstance() {
                object result = new ListHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the internal class ResourceHolder.
    /// </summary>
    internal partial class ResourceHolder {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of ResourceHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class ResourceHolderFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Root factory for the internal ResourceHolder, with no parent link.
            /// </summary>
            public ResourceHolderFactory() {
                FInstanceTypeHandle = typeof(ResourceHolder).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs ResourceHolder's class constructor.
            /// </summary>
            static ResourceHolderFactory() {
                Instance = new ResourceHolder.ResourceHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(ResourceHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Returns a new ResourceHolder typed as object.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new ResourceHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TIconImage.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Graphics")]
    public partial class TIconImage : TSharedImage {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TIconImage.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class IconImageFactory : TSharedImage.SharedImageFactory {
            
            #region Constructors
            /// <summary>
            /// Last image factory under SharedImageFactory; the type handle ends as TIconImage's.
            /// </summary>
            public IconImageFactory() {
                FInstanceTypeHandle = typeof(TIconImage).TypeHandle;
                // Shares the parent factory object with the bitmap and metafile factories.
                FClassParent = TSharedImage.SharedImageFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TIconImage's class constructor.
            /// </summary>
            static IconImageFactory() {
                Instance = new TIconImage.IconImageFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TIconImage).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Direct construction, since TIconImage is concrete.
            /// </summary>
            public override object CreateInstance() {
                object result = new TIconImage();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the internal class ImageHolder.
    /// </summary>
    internal partial class ImageHolder {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of ImageHolder.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal partial class ImageHolderFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Root factory for the internal ImageHolder, with no parent link.
            /// </summary>
            public ImageHolderFactory() {
                FInstanceTypeHandle = typeof(ImageHolder).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs ImageHolder's class constructor.
            /// </summary>
            static ImageHolderFactory() {
                Instance = new ImageHolder.ImageHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(ImageHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Returns a new ImageHolder typed as object.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new ImageHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Represents the internal class PlainHolder.
    /// </summary>
    internal partial class PlainHolder {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of PlainHolder.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        protected internal partial class PlainHolderFactory : FactoryBase {
            
            #region Constructors
            /// <summary>
            /// Root factory for the internal PlainHolder, with no parent link.
            /// </summary>
            public PlainHolderFactory() {
                FInstanceTypeHandle = typeof(PlainHolder).TypeHandle;
            }
            
            /// <summary>
            /// Fills Instance, then runs PlainHolder's class constructor.
            /// </summary>
            static PlainHolderFactory() {
                Instance = new PlainHolder.PlainHolderFactory();
                RuntimeHelpers.RunClassConstructor(typeof(PlainHolder).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Returns a new PlainHolder typed as object.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new PlainHolder();
                return result;
            }
            #endregion
        }
        #endregion
    }
    
    /// <summary>
    /// Represents the Delphi class TControlActionLink.
    /// </summary>
    [TUnitNameAttribute("Borland.Vcl.Controls")]
    public partial class TControlActionLink : TActionLink {
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TControlActionLink.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class ControlActionLinkFactory : TActionLink.ActionLinkFactory {
            
            #region Constructors
            /// <summary>
            /// Extends TActionLink's factory because TControlActionLink derives from TActionLink.
            /// The handle recorded by the base constructor is replaced with TControlActionLink's.
            /// </summary>
            public ControlActionLinkFactory() {
                FInstanceTypeHandle = typeof(TControlActionLink).TypeHandle;
                // Links to TActionLink's factory, so the chain follows the class hierarchy out of
                // this file.
                FClassParent = TActionLink.ActionLinkFactory.Instance;
            }
            
            /// <summary>
            /// Fills Instance, then runs TControlActionLink's class constructor.
            /// </summary>
            static ControlActionLinkFactory() {
                Instance = new TControlActionLink.ControlActionLinkFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TControlActionLink).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Overrides a one-argument CreateInstance from ActionLinkFactory and passes the client
            /// object straight to the TControlActionLink constructor. A caller holding this factory
            /// as an ActionLinkFactory therefore gets a TControlActionLink for the same client.
            /// </summary>
            public override object CreateInstance(object AClient) {
                object result = new TControlActionLink(AClient);
                return result;
            }
            #endregion
        }
        #endregion
    }
}
