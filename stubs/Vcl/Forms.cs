// Stand-in for Borland's VCL for .NET runtime: components, forms, data modules and the
// application object (Borland.Vcl, Borland.Vcl.Units.Forms). There is no window: each Caption is
// shown as one line on standard output, as a window title would be seen.
using System;
using System.ComponentModel;

namespace Borland.Vcl
{
  public delegate void TNotifyEvent(object Sender);

  /// <summary>The flags of the CreateNew constructors.</summary>
  public enum CreateFlags { }

  /// <summary>The base of everything that an owner creates.</summary>
  public class TComponent : Component
  {
    public TComponent(Component AOwner) { }
  }

  public partial class TForm : TComponent
  {
    public TNotifyEvent OnActivate;

    /// <summary>Creates the form and its components from the form's part.</summary>
    public TForm(Component AOwner) : base(AOwner)
    {
      InitializeComponent();
    }

    /// <summary>Creates the form without its components.</summary>
    public TForm(Component AOwner, int Dummy, CreateFlags Flags) : base(AOwner) { }

    /// <summary>What the form file held: each form's part creates its components here.</summary>
    protected virtual void InitializeComponent() { }

    /// <summary>Shown as the window title would be: one line on standard output.</summary>
    public string Caption
    {
      set => Console.WriteLine(value);
    }

    public void Close() => Closed = true;

    internal bool Closed { get; private set; }

    /// <summary>The class reference of TForm, the base of the forms' own class references.</summary>
    public class FormFactory
    {
      public static FormFactory Instance = new FormFactory();

      protected RuntimeTypeHandle FInstanceTypeHandle = typeof(TForm).TypeHandle;
      protected FormFactory FClassParent;

      public virtual object CreateInstance(Component AOwner) =>
        Activator.CreateInstance(Type.GetTypeFromHandle(FInstanceTypeHandle), AOwner);

      public virtual object CreateInstance(Component AOwner, int Dummy, CreateFlags Flags) =>
        Activator.CreateInstance(Type.GetTypeFromHandle(FInstanceTypeHandle), AOwner, Dummy, Flags);
    }
  }

  public class TDataModule : TComponent
  {
    public TDataModule(Component AOwner) : base(AOwner) { }

    public TDataModule(Component AOwner, int Dummy, CreateFlags Flags) : base(AOwner) { }
  }

  /// <summary>Creates the forms and data modules of a program and runs its main form.</summary>
  public class TApplication : TComponent
  {
    private TForm FMainForm;

    public TApplication() : base(null) { }

    /// <summary>Creates a component through its class reference; the first form is the main form.</summary>
    public void CreateForm<T>(TForm.FormFactory InstanceClass, out T Reference) where T : TComponent
    {
      Reference = (T)InstanceClass.CreateInstance(this);
      FMainForm ??= Reference as TForm;
    }

    /// <summary>Creates a component of type T with this application as its owner.</summary>
    public void CreateForm<T>(out T Reference) where T : TComponent
    {
      Reference = (T)Activator.CreateInstance(typeof(T), this);
      FMainForm ??= Reference as TForm;
    }

    /// <summary>Raises the main form's OnActivate once, as showing it would, and returns when the
    /// form is closed. An exception is printed and ends the program with exit code 1, as does a
    /// form that stays open, since no user is there to close it.</summary>
    public void Run()
    {
      try
      {
        FMainForm.OnActivate?.Invoke(FMainForm);
        if (!FMainForm.Closed)
          throw new InvalidOperationException("The main form stayed open after it was activated.");
      }
      catch (Exception E)
      {
        Console.Error.WriteLine(E);
        Environment.ExitCode = 1;
      }
    }
  }
}

namespace Borland.Vcl.Units
{
  public static class Forms
  {
    public static readonly TApplication Application = new TApplication();
  }
}
