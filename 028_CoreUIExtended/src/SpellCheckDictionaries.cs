namespace Core.UI.Extended
{
    // The culture dictionaries RtfEditorControl lists in the rich text box's composition catalog, one per culture it
    // checks in. The tree holds no word lists, so each is an empty part (the spell checker's stand-in checks no words).

    public class EN_GB_Dictionary { }

    public class EN_US_Dictionary { }

    public class ES_MX_Dictionary { }

    public class ES_ES_Dictionary { }

    public class FR_CA_Dictionary { }

    public class FR_FR_Dictionary { }

    public class NL_NL_Dictionary { }

    public class DE_DE_Dictionary { }

    public class PT_BR_Dictionary { }
}
