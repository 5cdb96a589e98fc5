'JSInterface.doThings();';
