namespace Chilkat
{
    public class Email { }
    public class Imap { }
    public class Mailboxes { }
    public class Tar { }
    public class Zip { }
}
