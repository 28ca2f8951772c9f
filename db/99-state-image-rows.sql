-- Blank pictures for the states that have none (the gadgets of the dashboard show the states' pictures in image
-- lists, which take no empty picture).
UPDATE State SET Image = FROM_BASE64('iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC')
	WHERE Image IS NULL;
