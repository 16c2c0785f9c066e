namespace LnToolProject
{
}
