using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Prism;
using Prism.Mvvm;

/// <remarks />
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class Lifebook : BindableBase
{
    private BitmapImage _coverImage;

    private string _coverPath;

    private string _folderPath;

    private bool _hasTitleImage;

    private LifeBookPage[] pageField;

    private string titleField;

    [XmlIgnore]
    public BitmapImage CoverImage
    {
        get
        {
            return _coverImage;
        }
        set
        {
            SetProperty(ref _coverImage, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string CoverPath
    {
        get
        {
            return this._coverPath;
        }
        set
        {
            SetProperty(ref this._coverPath, value);
        }
    }

    [XmlIgnore]
    public string FolderPath {
        get
        {
            return this._folderPath;
        }
        set
        {
            SetProperty(ref this._folderPath, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool HasTitleImage
    {
        get
        {
            return this._hasTitleImage;
        }
        set
        {
            SetProperty(ref this._hasTitleImage, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlElementAttribute("Page", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public LifeBookPage[] Page
    {
        get
        {
            return this.pageField;
        }
        set
        {
            SetProperty(ref this.pageField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Title
    {
        get
        {
            return this.titleField;
        }
        set
        {
            SetProperty(ref this.titleField, value);
        }
    }
}

/// <remarks />
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class LifeBookPage : BindableBase
{
    private string idField;

    private LifeBookPageItem[] itemField;

    private string pageTitleField;

    private string templateField;

    private string titlePosition;

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Id
    {
        get
        {
            return this.idField;
        }
        set
        {
            SetProperty(ref this.idField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlElementAttribute("Item", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
    public LifeBookPageItem[] Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            SetProperty(ref this.itemField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string PageTitle
    {
        get
        {
            return this.pageTitleField;
        }
        set
        {
            SetProperty(ref this.pageTitleField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Template
    {
        get
        {
            return this.templateField;
        }
        set
        {
            SetProperty(ref this.templateField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string TitlePosition
    {
        get
        {
            return this.titlePosition;
        }
        set
        {
            SetProperty(ref this.titlePosition, value);
        }
    }
}

/// <remarks />
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class LifeBookPageItem : BindableBase
{
    private BitmapImage bitmapImage;

    private bool hasFile;

    private bool hasSound;

    private double heightField;

    private double heightInPercentField;

    private string horizontalAlignmentField;

    private bool isMaxSize;

    private bool isMinSize;

    private double leftDistance;

    private double leftDistanceInPercent;

    private string position;

    private string refField;

    private double rotationField;

    private string soundPath;

    private double topDistance;

    private double topDistanceInPercent;

    private string type;

    private string valueField;

    private string verticalAlignmentField;

    private DrawingBrush videoBrush;

    private double widthField;

    private double widthInPercentField;

    [XmlIgnore]
    public BitmapImage BitmapImage
    {
        get
        {
            return this.bitmapImage;
        }
        set
        {
            SetProperty(ref this.bitmapImage, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool HasSound
    {
        get
        {
            return this.hasSound;
        }
        set
        {
            SetProperty(ref this.hasSound, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Height
    {
        get
        {
            return this.heightField;
        }
        set
        {
            SetProperty(ref this.heightField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double HeightInPercent
    {
        get
        {
            return this.heightInPercentField;
        }
        set
        {
            SetProperty(ref this.heightInPercentField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string HorizontalAlignment
    {
        get
        {
            return this.horizontalAlignmentField;
        }
        set
        {
            SetProperty(ref this.horizontalAlignmentField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsMaxSize
    {
        get
        {
            return this.isMaxSize;
        }
        set
        {
            SetProperty(ref this.isMaxSize, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsMinSize
    {
        get
        {
            return this.isMinSize;
        }
        set
        {
            SetProperty(ref this.isMinSize, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double LeftDistance
    {
        get
        {
            return this.leftDistance;
        }
        set
        {
            SetProperty(ref this.leftDistance, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double LeftDistanceInPercent
    {
        get
        {
            return this.leftDistanceInPercent;
        }
        set
        {
            SetProperty(ref this.leftDistanceInPercent, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Position
    {
        get
        {
            return this.position;
        }
        set
        {
            SetProperty(ref this.position, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Ref
    {
        get
        {
            return this.refField;
        }
        set
        {
            SetProperty(ref this.refField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool HasFile
    {
        get
        {
            return this.hasFile;
        }
        set
        {
            SetProperty(ref this.hasFile, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Rotation
    {
        get
        {
            return this.rotationField;
        }
        set
        {
            SetProperty(ref this.rotationField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string SoundPath
    {
        get
        {
            return this.soundPath;
        }
        set
        {
            SetProperty(ref this.soundPath, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double TopDistance
    {
        get
        {
            return this.topDistance;
        }
        set
        {
            SetProperty(ref this.topDistance, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double TopDistanceInPercent
    {
        get
        {
            return this.topDistanceInPercent;
        }
        set
        {
            SetProperty(ref this.topDistanceInPercent, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Type
    {
        get
        {
            return this.type;
        }
        set
        {
            SetProperty(ref this.type, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            SetProperty(ref this.valueField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string VerticalAlignment
    {
        get
        {
            return this.verticalAlignmentField;
        }
        set
        {
            SetProperty(ref this.verticalAlignmentField, value);
        }
    }

    [XmlIgnore]
    public DrawingBrush VideoBrush
    {
        get
        {
            return this.videoBrush;
        }
        set
        {
            SetProperty(ref this.videoBrush, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double Width
    {
        get
        {
            return this.widthField;
        }
        set
        {
            SetProperty(ref this.widthField, value);
        }
    }

    /// <remarks />
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double WidthInPercent
    {
        get
        {
            return this.widthInPercentField;
        }
        set
        {
            SetProperty(ref this.widthInPercentField, value);
        }
    }
}
