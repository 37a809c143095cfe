/*
 * Mirrors subtitle start and close messages onto the subtitle-transcription function button of the
 * main control service.
 */
using CommunityToolkit.Mvvm.Messaging;

using Microsoft.Extensions.DependencyInjection;

using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Services.UI.MainView.Interfaces;

using SubtitleTranscriptor.Utils;

using static SubtitleTranscriptor.Utils.SubtitleBusinessMessage;

namespace MivoLia.Helper;

public class SubtitleBusinessRecipient : IRecipient<SubtitleBusinessMessage>
{
    /// <summary>
    /// Registers itself on the default WeakReferenceMessenger under the MessageToke token. The
    /// messenger holds only a weak reference, so the instance must be kept alive elsewhere to go on
    /// receiving.
    /// </summary>
    public SubtitleBusinessRecipient()
    {
        WeakReferenceMessenger.Default.Register<SubtitleBusinessMessage, string>(this, SubtitleBusinessMessage.MessageToke);
    }

    public void Receive(SubtitleBusinessMessage message)
    {
        // Other business types are ignored.
        switch (message.CurBusinessType)
        {
            case BusinessType.StartSubtitle:
                IocHelper.Services.GetService<IMainControlService>().SetFunctionButtonOpened(PcControlCenter.Helper.EnumDefinition.FunctionType.SubtitleTranscription);
                break;
            case BusinessType.CloseSubtitle:
                IocHelper.Services.GetService<IMainControlService>().SetFunctionButtonClosed(PcControlCenter.Helper.EnumDefinition.FunctionType.SubtitleTranscription);
                break;
        }
    }
}
