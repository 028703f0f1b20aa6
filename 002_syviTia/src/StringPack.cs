public partial class StringPack
{
}
