-- Blank icons for the document classes that have none (a timer button shows the icons of its document's and its
-- contact's classes).
UPDATE Class SET SmallImage = FROM_BASE64('iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC')
	WHERE SmallImage IS NULL;
