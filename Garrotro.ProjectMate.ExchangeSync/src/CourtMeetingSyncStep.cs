/*
 * Syncs court meetings between ProjectMate and the Exchange calendar in one pass. Run loads both
 * sides first, then walks each ProjectMate meeting. Each meeting is synced through its link, or a
 * new Exchange item and link are created for it. Links whose ProjectMate or Exchange item is gone
 * are then removed. Last, the user's sync time is stamped and the Exchange calendar sync state is
 * saved. The adapters, links and the CurrentUser state come from SyncStep and are shared by every
 * step.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Logging;
using Microsoft.Exchange.WebServices.Data;
using System.Linq;

namespace Garrotro.ProjectMate.ExchangeSync
{
  public class CourtMeetingSyncStep : SyncStep
  {
    private readonly IDateTimeService dateTimeService;
        
    /// <summary>
    /// Filled only by UpdateSyncState; it is reset to null there before each call.
    /// </summary>
    private string mseSyncState;

    public CourtMeetingSyncStep(IDateTimeService dateTimeService) 
    {
      this.dateTimeService = dateTimeService;
    }

    public override SynchronizationMode SyncMode
    {
      get
      {
        // Returns the lower of the user's mode and the service mode by enum value, so the more
        // limited setting wins.
        if (CurrentUser.CourtMeetingsSyncMode < ServiceParameters.CourtMeetgingsSyncMode)
          return CurrentUser.CourtMeetingsSyncMode;

        return ServiceParameters.CourtMeetgingsSyncMode;
      }
    } 

    public override void Run() 
    {
      PjmAdapter.LoadCourtMeetings();
      MseAdapter.LoadCourtMeetings();

      // Meetings must be processed before the orphan cleanup, because processing can tear off
      // links that the cleanup would otherwise read.
      ProcessProjectMateItems();
      ProcessOrphanedLinks();

      CurrentUser.Actions.SyncCompleteTime = dateTimeService.Now;

      UpdateSyncState();
    }

    #region private members

    private void ProcessProjectMateItems()
    {
      foreach (ProjectMateCourtMeeting pjmItem in PjmAdapter.CourtMeetings)
      {
        if (PjmAdapter.Links.Contains(pjmItem.Id))
        {
          IExchangeLink link = PjmAdapter.Links[pjmItem.Id];
          // A link whose Exchange item is missing is torn off. The meeting is not recreated in
          // this pass.
          if (MseAdapter.CourtMeetings.Contains(link.ExchangeID))
          {
            IExchangeCourtMeeting mseItem  = MseAdapter.CourtMeetings[link.ExchangeID];
            Sync(pjmItem, mseItem, link);
          }
          else
            PjmAdapter.TearOffExchangeLink(pjmItem);
        }
        else
        {
          try
          {
            IExchangeCourtMeeting newMseItem = MseAdapter.CreateCourtMeeting(pjmItem);
            LogMessage(LogLevel.Info, "Cоздано судебное заседание в календаре Microsoft Exchange ({0})", pjmItem);
            // Only the Id is reloaded before the link is built, since the link stores the Exchange
            // identifier.
            newMseItem.Load(ExchangePropertySet.Id);
            PjmAdapter.CreateExchangeLink(pjmItem, newMseItem);
          }
          catch (Exception ex)
          {
            LogError(ex);
            // If creation fails, any partial link is dropped, so the next run tries to create the
            // meeting again.
            PjmAdapter.TearOffExchangeLink(pjmItem);
          }
        }
      }
    }
    
    private void Sync(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem, IExchangeLink link)
    {       
      switch (GetSyncDirection(pjmItem, mseItem, link))
      {
        case SyncDirection.None: break;

        case SyncDirection.ExchangeToProjectMate:
          // In any other mode, Exchange-side changes are ignored and nothing is written.
          if (SyncMode == SynchronizationMode.FromExchangeToProjectMate)
          {
            if (CanSyncCourtMeetingFromExchangeToPjm(pjmItem))
              UpdateProjectMateItem(mseItem, pjmItem, link);
            else
            {
              // The blocked Exchange edit is overwritten by pushing the ProjectMate version back.
              UpdateExchangeItem(pjmItem, mseItem, link);
              CurrentUser.Actions.LogMessage(LogLevel.Warning, string.Format("Изменения из Exchange для судебного заседания ({0}) не могут быть перенесены в ProjectMate, так как элемент синхронизирован с КАД Арбитр", pjmItem));
              ExtendedLogMessage("Изменения из Exchange для судебного заседания ({0}) не могут быть перенесены в ProjectMate."+
                                    "Элемент синхронизирован с КАД Арбитр (pjmItem.IsSynchronizedWithKadArbitr = {1}, ServiceParameters.KadArbitrSyncEnabled = {2})",
                                    pjmItem,pjmItem.IsSynchronizedWithKadArbitr, ServiceParameters.KadArbitrSyncEnabled);
            }
          } 
          break;

        case SyncDirection.ProjectMateToExchange: UpdateExchangeItem(pjmItem, mseItem, link); break;

        case SyncDirection.Merge: Merge(pjmItem, mseItem, link); break;
      }
    }

    private bool CanSyncCourtMeetingFromExchangeToPjm(ProjectMateCourtMeeting pjmItem)
    {
      // Returns false only when the service-level KadArbitr sync is enabled and this meeting is
      // marked as synchronized with it.
      return !ServiceParameters.KadArbitrSyncEnabled || !pjmItem.IsSynchronizedWithKadArbitr;
    }

    private void UpdateProjectMateItem(IExchangeCourtMeeting mseItem, ProjectMateCourtMeeting pjmItem, IExchangeLink link)
    {
      if (link == null) throw new ArgumentNullException("link");

      mseItem.Load(ExchangePropertySet.All);
      // Exchange values are copied onto a clone, so pjmItem stays unchanged if saving to
      // ProjectMate throws.
      ProjectMateCourtMeeting newPjmItem = pjmItem.Clone();

      ObjectCopyHelper.Copy(mseItem, newPjmItem, Logger, true);

      PjmAdapter.UpdateCourtMeeting(newPjmItem);
      
      pjmItem.Update(newPjmItem);
      
      PjmAdapter.UpdateExchangeLink(link, pjmItem, mseItem);
    }

    private void Merge(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem, IExchangeLink link)
    {
      LogMessage(LogLevel.Warning,
        "При синхронизации возник конфликт. Для завершения синхронизации обновите запись в ProjectMate либо в Microsoft Exchange. ({0})", pjmItem);
      
      // Neither item's data changes here; only the link is refreshed.
      PjmAdapter.UpdateExchangeLink(link, pjmItem, mseItem); 
    }

    private SyncDirection GetSyncDirection(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem, IExchangeLink link)
    {
      ProjectMateCourtMeeting linkedPjmItem = link.GetCourtMeeting();

      // The link holds a snapshot of the meeting as last synced. For example, a row version of 5
      // against a stored 4, plus an Exchange Modified later than SyncTime, means both sides
      // changed, which gives Merge.
      if (pjmItem.RowVersion != linkedPjmItem.RowVersion && mseItem.Modified > link.SyncTime)
        return SyncDirection.Merge;

      if (pjmItem.RowVersion != linkedPjmItem.RowVersion)
        return SyncDirection.ProjectMateToExchange;

      if (mseItem.Modified > link.SyncTime)
        return SyncDirection.ExchangeToProjectMate;

      return SyncDirection.None;
    }

    private void UpdateExchangeItem(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem, IExchangeLink link)
    {
      // All properties are loaded so the adapter can write over the full item. The reload of just
      // the Id afterwards supplies what the link needs.
      mseItem.Load(ExchangePropertySet.All);
      MseAdapter.UpdateCourtMeeting(pjmItem, mseItem);
      mseItem.Load(ExchangePropertySet.Id);
      PjmAdapter.UpdateExchangeLink(link, pjmItem, mseItem);

      LogMessage(LogLevel.Info, "Обновления произведены в Microsoft Exchange ({0})", pjmItem);
    }

    private void ProcessOrphanedLinks()
    {
      // Links are copied to an array first, because TearOffExchangeLink changes the collection
      // during the loop.
      IExchangeLink[] links = PjmAdapter.Links.ToArray();

      //Try to find and delete Exchange item for link without ProjectMate item

      foreach (IExchangeLink link in links)
      {
        // The link's Id is matched against ProjectMate meeting ids, so a missing match means the
        // meeting was deleted and its Exchange item is deleted too.
        if (!PjmAdapter.CourtMeetings.Contains(link.Id))
        {
          if (MseAdapter.CourtMeetings.Contains(link.ExchangeID))
          {
            IExchangeCourtMeeting mseItem = MseAdapter.CourtMeetings[link.ExchangeID];
            MseAdapter.Delete(mseItem);
          }
          PjmAdapter.TearOffExchangeLink(link);
        }
      }

      //Remove links without Exchange items

      foreach (IExchangeLink link in PjmAdapter.Links.ToArray())
      {
        if (!MseAdapter.CourtMeetings.Contains(link.ExchangeID))
          PjmAdapter.TearOffExchangeLink(link);
      }
    }
    
    
    private void UpdateSyncState()
    {
      try
      {
        mseSyncState = null;
        // Passing a null state asks for the current calendar state. The new state comes back
        // through ref and is stored with a ProjectMate state of 0.
        MseAdapter.GetFolderChanges(WellKnownFolderName.Calendar, ref mseSyncState, true);

        var syncState = new SyncState()
        {
          MseSyncState = mseSyncState,
          PjmSyncState = 0
        };

        PjmAdapter.UpdateSyncState(ObjectType.Calendar, syncState);
      }
      catch (Exception ex)
      {
        // A failure here is logged and swallowed, so the completed sync is not undone.
        LogSysError(ex);
      }
  }

    #endregion

  }

}
