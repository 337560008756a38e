// AssetStoreUI imports this namespace; none of the types it uses is declared here.
namespace Global_Right
{
}
