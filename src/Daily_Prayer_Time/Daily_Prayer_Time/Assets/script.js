JSInterface.doThings();
