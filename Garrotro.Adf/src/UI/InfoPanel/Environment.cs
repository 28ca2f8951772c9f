namespace Garrotro.Adf.UI.InfoPanel.Environment
{
}
