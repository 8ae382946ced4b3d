namespace Domino
{
    public class ACLLEVEL { }
    public class EMBED_TYPE { }
    public class MIME_ENCODING { }
    public interface NotesDatabase { }
    public interface NotesDocument { }
    public interface NotesMIMEEntity { }
    public interface NotesMIMEHeader { }
    public interface NotesRichTextItem { }
    public interface NotesSession { }
    public class NotesSessionClass { }
    public interface NotesStream { }
}
