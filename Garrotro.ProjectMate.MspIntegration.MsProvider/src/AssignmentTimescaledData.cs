namespace Garrotro.ProjectMate.MspIntegration.Providers
{
    /// <summary>
    /// Enumeration of the Assignment Timescaled Data.
    /// </summary>
    internal enum AssignmentTimescaledData
    {
        #region Values
        /// <summary>
        /// Work resources on the assignments of the task or subtask.
        /// </summary>
        Work = 8,
        /// <summary>
        /// Overtime work on the assignments of the task.
        /// </summary>
        OvertimeWork = 9,
        /// <summary>
        /// Actual work performed by the assigned resources, expressed in hours. 
        /// If not explicitly set: ActualWork = Work - RemainingWork. 
        /// ActualWork is time-scaled data only, and it is the only field that supports overtime tracking on a tasks with multiple assignments with differing actual overtime work.
        /// </summary>
        ActualWork = 10,
        /// <summary>
        /// Regular work expressed in hours. 
        /// If not explicitly set: RegularWork = Work - OvertimeWork.
        /// </summary>
        RegularWork = 11,
        /// <summary>
        /// Actual overtime work performed expressed in hours.
        /// If not explicitly set: ActualOvertimeWork = ActualWork - ActualRegularWork
        /// </summary>
        ActualOvertimeWork = 13,
        /// <summary>
        /// Cumulative work performed on the timespan of the corresponding time-scaled data block.
        /// If not explicitly set: CumulativeWork = Work
        /// </summary>
        CumulativeWork = 15,
        /// <summary>
        /// Baseline work for a specific baseline.
        /// </summary>
        BaselineWork = 16,
        /// <summary>
        /// Amount of time a resource has been allocated work in excess of its maximum work in a specific timescale.
        /// </summary>
        OverAllocation = 17,
        /// <summary>
        /// Percentage of time a resource is allocated work in a specific timescale.
        /// </summary>
        PercentAllocation = 18,
        /// <summary>
        /// Maximum number resources required or assigned to the task or subtask or its equivalent number of full time resources.
        /// </summary>
        PeakUnits = 19,
        /// <summary>
        /// Cost on assigned resources and the task or subtask itself.
        /// </summary>
        Cost = 26,
        /// <summary>
        /// Actual cost incurred for the assignments of the task or subtask.
        /// </summary>
        ActualCost = 28,
        /// <summary>
        /// Baseline cost.
        /// </summary>
        BaselineCost = 32,
        /// <summary>
        /// Cumulative cost performed on the timespan of the corresponding time-scaled data block.
        /// </summary>
        CumulativeCost = 33,
        /// <summary>
        /// Budgeted Cost of Work Scheduled.
        /// </summary>
        BCWS = 34,
        /// <summary>
        /// Budgeted Cost of Work Performed.
        /// </summary>
        BCWP = 35,
        /// <summary>
        /// Actual costs incurred on given period.
        /// </summary>
        ACWP = 36,
        /// <summary>
        /// For a resource at a certain date, the difference between the baseline cost and the actual cost. SV = BCWP - BCWS
        /// </summary>
        SV = 37,
        /// <summary>
        /// For a resource at a certain date, the difference between the baseline cost and the total estimated cost.
        /// </summary>
        CV = 247,
        /// <summary>
        /// Work  on the assignments of the task. 
        /// </summary>
        Baseline1Work = 289,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline1Cost = 290,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline2Work = 298,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline2Cost = 299,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline3Work = 307,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline3Cost = 308,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline4Work = 316,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline4Cost = 317,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline5Work = 325,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline5Cost = 326,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline6Work = 334,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline6Cost = 335,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline7Work = 343,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline7Cost = 344,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline8Work = 352,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline8Cost = 353,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline9Work = 361,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline9Cost = 362,
        /// <summary>
        /// Work.
        /// </summary>
        Baseline10Work = 370,
        /// <summary>
        /// Cost.
        /// </summary>
        Baseline10Cost = 371,
        /// <summary>
        /// Actual work protected applicable when the actuals are protected against changes propagating from the summary tasks.
        /// </summary>
        ActualWorkProtected = 630,
        /// <summary>
        /// Actual overtime work protected applicable when the actual overtime work is protected against changes propagating from the summary tasks.
        /// </summary>
        ActualOvertimeWorkProtected = 631,
        /// <summary>
        /// Budgeted work for a resource.
        /// </summary>
        BudgetWork = 669,
        /// <summary>
        /// Budgeted cost for resource.
        /// </summary>
        BudgetCost = 670,
        /// <summary>
        /// Baseline budgeted work for a particular baseline index. Up to 10 baselines can be stored.
        /// </summary>
        BaselineBudgetWork = 673,
        /// <summary>
        /// Baseline budgeted cost for a particular baseline index. Up to 10 baselines can be stored.
        /// </summary>
        BaselineBudgetCost = 674,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline1BudgetWork = 677,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline1BudgetCost = 678,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline2BudgetWork = 681,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline2BudgetCost = 682,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline3BudgetWork = 685,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline3BudgetCost = 686,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline4BudgetWork = 689,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline4BudgetCost = 690,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline5BudgetWork = 693,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline5BudgetCost = 694,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline6BudgetWork = 697,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline6BudgetCost = 698,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline7BudgetWork = 701,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline7BudgetCost = 702,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline8BudgetWork = 705,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline8BudgetCost = 706,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline9BudgetWork = 709,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline9BudgetCost = 710,
        /// <summary>
        /// Baseline budget work.
        /// </summary>
        Baseline10BudgetWork = 713,
        /// <summary>
        /// Baseline budget cost.
        /// </summary>
        Baseline10BudgetCost = 714,
        #endregion
    }
}
