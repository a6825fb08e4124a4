namespace ZENRIVAN.Framework.Controls.OutlookBar
{
    /// <summary>
    /// Um t?pico de valor que determina o objeto da barra de navega??o que foi clicado.
    /// </summary>
    public enum HittedObject
    {
        /// <summary>
        /// Uma barra de Navega??o foi clicada.
        /// </summary>
        Bar = 1,
        /// <summary>
        /// Um item de uma barra de Navega??o foi clicado.
        /// </summary>
        Item = 2,
        /// <summary>
        /// Um objeto de navega??o na parte superior da barra Outlook.
        /// </summary>
        UpScrollButton = 3,
        /// <summary>
        /// Um objeto de navega??o na parte inferior da barra Outlook.
        /// </summary>
        DownScrollButton = 4,
        /// <summary>
        /// Nada foi clicado. Isto acontece quando o mouse n?o est? em cima de qualquer objeto e ocorra um evento MouseMove.
        /// </summary>
        None = 5
    }
}
